/*
 * Place moves the object, sets isLife and enables it; the life timer counts down only while isLife
 * is false and the game isn't paused.
 */
using UnityEngine;

public class TonnelPathController : MonoBehaviour
{    
    bool isLife = false;
    float life = 10f;

    public void Place(Vector3 poz)
    {
        isLife = true;
        transform.position = poz;
        enabled = true;
    }

	void Start ()
    {
	    
	}

    void Update()
    {
        if (MainController.isPause)
            return;
        if (isLife)
            return;
        life -= Time.deltaTime;
    }
}
