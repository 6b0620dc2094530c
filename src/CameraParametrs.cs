/*
 * On Awake, parses the digits that lead the GameObject's name into id; FastShowAndHide toggles T
 * only when fastShowHide is on and T is assigned.
 */
using UnityEngine;

public class CameraParametrs : MonoBehaviour
{
    public int id = 0;
    public bool fastShowHide;
    public GameObject T;

    public void FastShowAndHide(bool visable)
    {
        if (fastShowHide)
            if (T)
                T.SetActive(visable);
    }

    void Awake()
    {
        char[] characters = this.gameObject.name.ToCharArray();
        int lenght = 0;
        bool getName = true;
        while (getName && lenght < characters.Length)
        {
            switch (characters[lenght])
            {
                case '0': lenght++; break;
                case '1': lenght++; break;
                case '2': lenght++; break;
                case '3': lenght++; break;
                case '4': lenght++; break;
                case '5': lenght++; break;
                case '6': lenght++; break;
                case '7': lenght++; break;
                case '8': lenght++; break;
                case '9': lenght++; break;
                default: getName = false; break;
            }
        }
        id = 0;
        // Any inspector value of id is overwritten. Example: a name of "12Cam" stops the scan at
        // 'C' with lenght 2, and the loop adds 2×10⁰ and 1×10¹ to give id 12; a name starting with
        // a non-digit leaves lenght 0 and id 0.
        for (int i = lenght - 1; i >= 0; i--)
        {
            id = id + ((characters[i] - '0')) * (int)Mathf.Pow(10, lenght - i - 1);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
