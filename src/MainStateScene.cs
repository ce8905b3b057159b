/*
 * Builds and runs the main game scene for a GameTestState. ResetScene loads the scene prefab,
 * creates the pet unit, opens the main window and starts the background music. Once the pet's
 * model has loaded, the scene subscribes to property, state, outlook and working events, and
 * DegisterEvent removes the same four handlers. Update forwards frame time to the pet, and
 * UpdateCamera turns a click or first touch into a raycast that calls OnClick on the hit entity.
 */
using UnityEngine;

public class MainStateScene
{
    public Camera GameMainCamera;
    /// <summary>
    /// Root of the instantiated scene prefab; replaced and destroyed on each ResetScene.
    /// </summary>
    GameObject sWorldRoot;
    /// <summary>
    /// World positions of the scene's Cube1 and Cube2 markers, read in ResetScene and projected
    /// into UI space for the main window; they stay at zero when a marker is missing.
    /// </summary>
    private Vector3 pos1 = Vector3.zero;

    private Vector3 pos2 = Vector3.zero;

    public MaoMiObjectInfo maomiOjectInfo;
    MainWindow _mainWindow;

    GameTestState curGameState;
    public MainStateScene(GameTestState gameState)
    {
        curGameState = gameState;
       
    }

    public void OnEnterScene()
    {
        Singleton<ResourceCenter>.instance.LoadAudio("Nhac nen 1", delegate(UnityEngine.Object obj)
        {
            Singleton<AudioManager>.instance.PlayBGM(obj as AudioClip);
        });

    }

    public void RegisterEvent()
    {
        EventDispatcher.AddEventListener<int, int, int>("OnUIChangeProp", OnPropetyChange);
        EventDispatcher.AddEventListener<int>("OnUIChangeState", OnChangeState);
        EventDispatcher.AddEventListener<CalsaDexProto>("OnUIChangeOutLook", OnChangeOutLook);
        EventDispatcher.AddEventListener<bool>("OnUIWorking", OnWorking);
    }

	
    public void DegisterEvent()
    {
        EventDispatcher.RemoveEventListener<int, int, int>("OnUIChangeProp", OnPropetyChange);
        EventDispatcher.RemoveEventListener<int>("OnUIChangeState", OnChangeState);
        EventDispatcher.RemoveEventListener<CalsaDexProto>("OnUIChangeOutLook", OnChangeOutLook);
        EventDispatcher.RemoveEventListener<bool>("OnUIWorking", OnWorking);
    }

    public void OnWorking(bool start)
    {
        // Hides the pet model while it is working and shows it again when work ends.
        maomiOjectInfo.mFSM.isWorking = start;
        maomiOjectInfo.modelController.Model.SetActive(!start);
    }

    private void OnChangeOutLook(CalsaDexProto miaoProto)
    {
        maomiOjectInfo.modelController.ChangeRenderMetial(miaoProto.texRes);
    }

    public void OnPropetyChange(int propType, int propValue, int propChangeValue)
    {
        Logger.Debug(string.Format("OnPropetyChange! type:{0}, value:{1}, change:{2}", propType, propValue, propChangeValue));

    }

    public void OnChangeState(int curstate)
    {
        Logger.Debug(string.Format("OnPropetyChange! state:{0}",  curstate));
    }

    public void ResetScene()
    {
        Singleton<ResourceCenter>.instance.Load("GameScenePrefab", false, delegate(UnityEngine.Object obj)
        {
            GameObject scenears = Utility.Instantiate(obj) as GameObject;
            if (sWorldRoot != null)
            {
                Utility.Destroy(sWorldRoot);
            }
            sWorldRoot = scenears;
            sWorldRoot.transform.localPosition = Vector3.zero;
            sWorldRoot.transform.localRotation = Quaternion.identity;
            sWorldRoot.transform.localScale = Vector3.one;
            // The cubes serve only as position markers: their positions are stored and the cubes
            // are hidden.
            GameObject cube1 = Utility.FindNode(scenears, "Cube1");
            if (cube1 != null)
            {
                pos1 = cube1.transform.position;
                cube1.SetActive(false);
            }
            GameObject cube2 = Utility.FindNode(scenears, "Cube2");
            if (cube2 != null)
            {
                pos2 = cube2.transform.position;
                cube2.SetActive(false);
            }

            GameMainCamera = Utility.FindNode<Camera>(scenears, "Main Camera");
        });

        SyncActors();
		
        // The window callback reads GameMainCamera, which the scene-load callback sets, so it
        // relies on that callback having run first. Each marker goes from world to screen through
        // the game camera, then from screen to world through the UI camera, giving the main window
        // positions over the markers.
        Singleton<WindowStack>.instance.CreateWindow("MainWindow", null, delegate(WindowBase winbase)
        {
            _mainWindow = winbase as MainWindow;

            winbase.Open();
            _mainWindow.testState = curGameState;
            Vector3 screenPosOut1 = GameMainCamera.WorldToScreenPoint(pos1);
            Vector3 screenPosOut2 = GameMainCamera.WorldToScreenPoint(pos2);

            screenPosOut1 = Singleton<WindowStack>.instance.CameraUI.ScreenToWorldPoint(screenPosOut1);
            screenPosOut2 = Singleton<WindowStack>.instance.CameraUI.ScreenToWorldPoint(screenPosOut2);


            _mainWindow.InitInfo(maomiOjectInfo.maomiUnitInfo, screenPosOut1, screenPosOut2);
        });

        OnEnterScene();
    }

    public void SyncActors()
    {
        // Events are registered only after the model has loaded, because OnWorking and
        // OnChangeOutLook use the model and its renderer. The initial OnWorking call applies the
        // current work state, which is true when miaowork is set.
        CreateUnit(curGameState.rolemgr.maomiUnit, delegate(MaoMiObjectInfo u)
        {
            curGameState.rolemgr.maomiUnit.FreshFeeling(false);
            RegisterEvent();
            OnWorking(curGameState.rolemgr.maomiUnit.miaowork != null);
        });
    }

    public MaoMiObjectInfo CreateUnit(MaoMiUnitInfo unitInfo, Utility.UnitDelegate calback = null)
    {
        maomiOjectInfo = new MaoMiObjectInfo();
        maomiOjectInfo.Init(unitInfo);
        maomiOjectInfo.modelController.LoadRes(calback);
       

        return maomiOjectInfo;
    }

    /// <summary>
    /// Requires CreateUnit to have run, since maomiOjectInfo is dereferenced.
    /// </summary>
    public void Update(float dt)
    {
        maomiOjectInfo.Update(dt);
    }
    // 检测射线碰撞 
    public void UpdateCamera()
    {
        if (GameMainCamera != null)
        {
            Vector3 position = Vector3.zero;
            // Desktop editors and players react to a left mouse press; other platforms react to a
            // touch in its Began phase, using only the first touch.
            if (UnityEngine.Application.platform == RuntimePlatform.WindowsEditor || UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer || UnityEngine.Application.platform == RuntimePlatform.OSXEditor || UnityEngine.Application.platform == RuntimePlatform.OSXPlayer)
            {
                if (!Input.GetMouseButtonDown(0))
                {
                    return;
                }
                position = Input.mousePosition;
            }
            else
            {
                if (Input.touchCount <= 0)
                {
                    return;
                }
                if (Input.GetTouch(0).phase != TouchPhase.Began)
                {
                    return;
                }
                position = Input.GetTouch(0).position;
            }
            RaycastHit rhit;
            Ray ray = GameMainCamera.ScreenPointToRay(position);
            // Casts an unbounded ray against the Default layer only.
            if (Physics.Raycast(ray.origin, ray.direction, out rhit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Default")))
            {
             
                EntityBehaviour hitobject = rhit.collider.transform.GetComponent<EntityBehaviour>();
               
                if (hitobject != null)
                {
                    hitobject.OnClick();
                   
                }
                else
                {
                    UnityEngine.Debug.LogError("not select an entity! name: " + rhit.collider.gameObject.name);
                }
            }
        }
    }
}
