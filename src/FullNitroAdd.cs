/*
 * Exposes the most recently awakened instance through instance, which is null until an Awake has
 * run; addFullNitro sets nitro to abilities[1].currentVal() and hides the parent object.
 */
using UnityEngine;

public class FullNitroAdd : MonoBehaviour {
        private static FullNitroAdd _instance;
        public static FullNitroAdd instance
        {
            get
            {
                return _instance;
            }
        }
        void Awake()
        {
            _instance = this;
        }
        void Start()
        {

        }

        public void addFullNitro()
        {
            GameSettings.nitro = GameSettings.abilities[1].currentVal();
            transform.parent.gameObject.SetActive(false);
        }
        // Update is called once per frame
        void Update()
		{
			
        }
}
