    /*
     * Types a fixed message into this object's TextMesh one character at a time. Start splits the
     * message into single-character strings through Write. The Error coroutine swaps the Init and
     * Wait objects for InitError, waits two seconds and sets write. After that, Update appends a
     * character each time more than 0.02 s has built up, and enables the Intro collider once every
     * character is shown.
     */
    using System;
    using System.Collections;
    using Boo.Lang.Runtime;
    using UnityEngine;

    [Serializable]
    public class TextWriter : MonoBehaviour
    {
        public string text;

        public string[] strArr;

        public string newText;

        public float timer;

        public int counter;

        public Transform Wait;

        public Transform Init;

        public Transform InitError;

        public Transform Intro;

        public bool write;

        public TextWriter()
        {
        }

        public virtual void Start()
        {
            this.text = "Main sequence error.\nPlease fix the errors in logical nodes\nby using the built-in node editor.\n\nTap to continue.";
            this.Write();
            GetComponent<TextMesh>().text = this.newText;
        }

        public virtual void Update()
        {
            if (this.write)
            {
                if (this.counter != this.strArr.Length)
                {
                    this.timer += Time.deltaTime;
                }
                // At most one character is added per frame; the timer restarts at zero, so any
                // excess over 0.02 s is dropped.
                if (this.timer > 0.02f && this.counter != this.strArr.Length)
                {
                    this.timer = 0;
                    this.newText = RuntimeServices.op_Addition(this.newText, this.strArr[this.counter]);
                    GetComponent<TextMesh>().text = this.newText;
                    this.counter++;
                }
                // This stays true after typing ends, so the collider is enabled again on every
                // later frame.
                if (this.counter == this.strArr.Length)
                {
                    (this.Intro.GetComponent<Collider2D>()).enabled = true;
                }
            }
        }

        public virtual void Write()
        {
            this.strArr = new string[this.text.Length];
            {
                int i;
                for (i = 0; i < this.text.Length; i++)
                {
                    this.strArr[i] = Convert.ToString(this.text[i]);
                }
            }
        }

        /// <summary>
        /// An iterator method: it runs only when started as a coroutine, and strArr must already be
        /// filled by Write.
        /// </summary>
        public virtual IEnumerator Error()
        {
            this.Init.gameObject.SetActive(false);
            this.Wait.gameObject.SetActive(false);
            this.InitError.gameObject.SetActive(true);
            yield return new WaitForSeconds(2);
            this.write = true;
        }
    }
