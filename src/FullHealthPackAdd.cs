/*
 * Exposes the most recently awakened instance through instance, which is null until an Awake has
 * run; addFullHealthPack sets health to abilities[2].currentVal() and hides the parent object.
 */
using UnityEngine;

public class FullHealthPackAdd : MonoBehaviour {
        private static FullHealthPackAdd _instance;
        public static FullHealthPackAdd instance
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

        public void addFullHealthPack()
        {
            GameSettings.health = GameSettings.abilities[2].currentVal(); ;
            transform.parent.gameObject.SetActive(false);
        }
        // Update is called once per frame
        void Update()
        {

        }
}
