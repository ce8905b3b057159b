/// <summary>
/// Work unit with a Tick method that returns a bool and a separate finish callback.
/// </summary>
public interface WorkInterface
{
	bool Tick();

	void OnFinishWork();
}
