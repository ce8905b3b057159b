/*
 * Ties a pet's unit data to its scene object and the controllers that drive it. The constructor
 * creates the move, rotate, scale, model and animation controllers and the FSM, each holding a
 * reference back to this object. Init hands them the unit data, and ModelController calls
 * onSetModel once the model is instantiated. Update ticks move, rotate, scale, model and FSM in
 * that order.
 */
using System;
using UnityEngine;
public class MaoMiObjectInfo
{
    // 猫咪单位信息
    public MaoMiUnitInfo maomiUnitInfo;
    public GameObject gameObject;


    private Transform cachedTransform;

    protected EntityBehaviour mBehaviourComponent;
   
    public MoveControler moveControler;
    public RotaterController rotaterControler;
    public ScalerController scalerController;
    public ModelController modelController;
    public AvatarAnimationController avatarAnimationController;
    public FSM mFSM;



    public MaoMiObjectInfo()
    {
        moveControler = new MoveControler(this);
        rotaterControler = new RotaterController(this);
        scalerController = new ScalerController(this);
        modelController = new ModelController(this);
        avatarAnimationController = new AvatarAnimationController(this);
        mFSM = new FSM(this);
    }

    /// <summary>
    /// Cached on first access after gameObject is set and not refreshed if gameObject changes
    /// later; null before any model has loaded.
    /// </summary>
    public Transform CachedTransform
    {
        get
        {
            if (cachedTransform == null && gameObject != null)
            {
                cachedTransform = gameObject.transform;
            }
            return cachedTransform;
        }
    }
    public bool IsDestroyed
    {
        get;
        set;
    }

    public EntityBehaviour BehaviourComponent
    {
        get { return mBehaviourComponent; }
    }

    // 创建模型后的回调
    public virtual void onSetModel(GameObject go)
    {
        // Runs after ModelController.onSetModel for the same object, so the scale of 20 set here
        // replaces the 10 set there, and the position is fixed in local space.
        gameObject = go;

        gameObject.transform.localPosition = new Vector3(-0.236f, 2f, 1.95f);
        gameObject.transform.localScale =  new Vector3(20f, 20f, 20f);

        SkinnedMeshRenderer render = Utility.FindNode<SkinnedMeshRenderer>(go,"cu_cat2_mesh");
        if (render == null)
        {
            Logger.Error("render  not found");
        }
        else
        {
            // The mesh stays hidden until the pet's prototype material has loaded, then is shown
            // with it; if no material arrives, it stays hidden.
            render.enabled = false;
            Singleton<ResourceCenter>.instance.Load(maomiUnitInfo.miaoProto.texRes, ResourceCenter.AssetType.Metial, false, (UnityEngine.Object obj) =>
            {
                Material mt = obj as Material;
                if (mt != null)
                {
                    render.material = mt;
                    render.enabled = true;
                }
            });
        }

        mBehaviourComponent = gameObject.GetComponent<EntityBehaviour>();
        if (mBehaviourComponent == null)
        {
            mBehaviourComponent = gameObject.AddComponent<EntityBehaviour>();
        }
       
        // Assumes the current state is a GameTestState; the entity behaviour is given that state's
        // main scene.
        GameTestState mGameState = Game.inst.CurState as GameTestState;
        mBehaviourComponent.mainScene = mGameState.mainScene;

        avatarAnimationController.InitAnimation();
    }

    public void Init(MaoMiUnitInfo unitInfo)
    {
        maomiUnitInfo = unitInfo;
        moveControler.Init(unitInfo);
        rotaterControler.Init(unitInfo);
        scalerController.Init(unitInfo);
        modelController.Init(unitInfo);
        avatarAnimationController.Init(unitInfo);
        mFSM.Init();

    }

    /// <summary>
    /// 更新
    /// </summary>  
    public virtual void Update(float deltaTime)
    {

        moveControler.Update(deltaTime);
        rotaterControler.Update(deltaTime);
        scalerController.Update(deltaTime);
        modelController.Update(deltaTime);
        mFSM.Update(deltaTime);
    }

}
