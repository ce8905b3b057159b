/*
 * Contract for any object that supplies an unsigned 64-bit key.
 */
namespace Table
{
	public interface IKey
	{
		ulong Key ();
	}
}
