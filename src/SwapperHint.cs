    /*
     * Holds inspector references for two marker transforms, two sprites and two rotation values;
     * every method body is empty, so the component does nothing at runtime.
     */
    using System;
    using UnityEngine;

    [Serializable]
    public class SwapperHint : MonoBehaviour
    {
        public Transform PointOne;

        public Transform PointTwo;

        public Sprite PointDefault;

        public Sprite PointArrow;

        public int poRot;

        public int ptRot;

        public SwapperHint()
        {
        }

        public virtual void Start()
        {
        }

        public virtual void Update()
        {
        }

        public virtual void SetPointOne()
        {
        }
    }
