/*
 * Tracks the owner's position and destination on the ground plane and wraps a CharacterController
 * for movement. Position reads and writes the owner's cached transform. Setting DestionPosition
 * recomputes the horizontal distance that shouldMove tests, while setPosition and ResetPos set
 * that distance to zero.
 */
using UnityEngine;

//位置管理器
public class MoveControler
{
    // 当前角色拥有者
    MaoMiObjectInfo mOwner;

    // 目的地
    public Vector3 destionPosition;
    // 距离目的地的 距离
    public float mDistance;


    CharacterController mCharacterControler;

    public bool canAsyPos = true;

    public MoveControler(MaoMiObjectInfo owner)
    {
        mOwner = owner;

    }
    // 目的地点
    public Vector3 DestionPosition
    {
        get { return destionPosition; }
        set
        {
            destionPosition = value;
            // Height is ignored: from (0,5,0) to (3,0,4) the distance is 5.
            mDistance = Vector3.Distance(new Vector3(destionPosition.x, 0, destionPosition.z), new Vector3(Position.x, 0, Position.z));
        }
    }
    // 当前位置
    public Vector3 Position
    {
        get { return mOwner.CachedTransform.position; }
        set { mOwner.CachedTransform.position = value; }
    }

    public CharacterController CacheCharacterController
    {
        get
        {
            // Built once. A controller found on the model is disabled, its center, radius and
            // height are copied to one on the owner's gameObject (added if absent), and the
            // model's controller is then destroyed. Returns null while there is no model.
            if (mCharacterControler == null)
            {
                if (mOwner.modelController == null || mOwner.modelController.Model == null)
                    return null;
                CharacterController mc = mOwner.modelController.Model.GetComponent<CharacterController>();
                CharacterController oc = mOwner.gameObject.GetComponent<CharacterController>();
                if (oc == null)
                {
                    oc = mOwner.gameObject.AddComponent<CharacterController>();
                }
                if (mc != null)
                {
                    mc.enabled = false;
                    if (oc == null) oc = mOwner.gameObject.AddComponent<CharacterController>();
                    oc.center = mc.center;
                    oc.radius = mc.radius;
                    oc.height = mc.height;
                    UnityEngine.Object.Destroy(mc);
                }
                mCharacterControler = oc;
            }
            return mCharacterControler;
        }
    }
    public void setPosition(Vector3 pos)
    {
        Position = Utility.GetGroundPosition(pos);
        // Assigns the field, not the property, so mDistance is zeroed by hand.
        destionPosition = Position;
        mDistance = 0;
    }
    public bool shouldMove()
    {
        // Distances of 0.001 or less count as arrived.
        return mDistance > 0.001f;
    }

    public virtual void Update(float deltaTime)
    {
    }

    public void startUpdatePosition()
    {
    }

    public void ResetPos()
    {
        Position = destionPosition;
        mDistance = 0;
    }

    public void Init(MaoMiUnitInfo unitInfo)
    {
    }

    public CollisionFlags Move(Vector3 vMoveDirect)
    {
        return CacheCharacterController.Move(vMoveDirect);
    }
    
}
