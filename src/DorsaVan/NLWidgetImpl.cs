/*
 * Wraps an NGUI UIWidget on a root object to expose its size and to clone it into a new wrapper.
 */
using UnityEngine;


namespace DorsaVan
{
    public class NLWidgetImpl : NLUIElementBase, NLWidget
    {
        private UIWidget mWidget;

        //构造函数...
        public NLWidgetImpl(GameObject go) : base(go)
        {
        }

        //UIWidget实例...
        UIWidget Value
        {
            get
            {
                // The widget is looked up on first use and cached. Unity's == treats a destroyed
                // widget as null, so the lookup runs again after destruction.
                if (mWidget == null)
                    mWidget = Find<UIWidget>();

                return mWidget;
            }
        }

        //获取控件的宽度...
        public float Width { get { return Value ? Value.width : 0; } }

        //获取整个控件的高度...
        public float Height { get { return Value ? Value.height : 0; } }

        //克隆一个对象...
        public NLWidget Clone()
        {
            // When no widget is found, the result wraps null instead of failing.
            if (Value != null)
            {
                return new NLWidgetImpl(Utility.Clone(Value.gameObject));
            }
            else
            {
                return new NLWidgetImpl(null);
            }
        }
    }
}
