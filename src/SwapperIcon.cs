    /*
     * Shows a swapper marker icon: SetRot sets its Z rotation and SetSprite picks its sprite by
     * name.
     */
    using System;
    using UnityEngine;

    [Serializable]
    public class SwapperIcon : MonoBehaviour
    {
        public Sprite SwapperSpriteDefault;

        public Sprite SwapperSpriteArrow;

        public SwapperIcon()
        {
        }

        public virtual void Start()
        {
        }

        public virtual void Update()
        {
        }

        public virtual void SetRot(int rot)
        {
            gameObject.transform.rotation = Quaternion.Euler(0, 0, rot);
        }

        /// <summary>
        /// The first name selects the default sprite and the second the arrow sprite; any other
        /// name leaves the current sprite unchanged.
        /// </summary>
        public virtual void SetSprite(string sprite)
        {
            if (sprite == "sprites2_30")
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = this.SwapperSpriteDefault;
            }
            if (sprite == "sprites2_31")
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = this.SwapperSpriteArrow;
            }
        }
    }
