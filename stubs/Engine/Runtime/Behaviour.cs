// Stand-in for UnityEngine.Behaviour (Unity engine).
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        internal bool awakened;
        internal bool started;
        internal bool live;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                    return;
                enabledFlag = value;
                if (isDestroyed || attachedTo == null || !attachedTo.inScene)
                    return;
                if (value)
                {
                    if (awakened && !live && attachedTo.activeInHierarchy)
                    {
                        live = true;
                        Messages.Call(this, Messages.Kind.OnEnable);
                    }
                }
                else if (live)
                {
                    live = false;
                    Messages.Call(this, Messages.Kind.OnDisable);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledFlag && !isDestroyed && attachedTo != null && attachedTo.activeInHierarchy; }
        }
    }
}
