/*
 * Shows the direct child whose name matches and hides all the others; the static Show finds the
 * component in the scene. Names are compared exactly, so an unknown name hides every child.
 */
using UnityEngine;


public class InGameMenuController : MonoBehaviour
{
    public InGameMenuController ()
    {
    }

    public static void Show (string name)
    {
        FindObjectOfType<InGameMenuController>().Open(name);
    }

    public void Open (string name)
    {
        Transform _trans = transform;
        for (int i = 0; i < _trans.childCount; i++)
        {
            Transform child = _trans.GetChild (i);
            if (child.name == name)
            {
                child.gameObject.SetActive (true);
            }
            else
            {
                child.gameObject.SetActive (false);
            }
        }
    }
}
