/*
 * Switches between two camera objects. changeCamera fires the Animator's "Change" trigger, and
 * ManageCamera uses Manager as a flag: at 0 it activates Camera_2 and sets 1, and at any other
 * value it activates Camera_1 and sets 0.
 */
using UnityEngine;

public class SwitchCamera : MonoBehaviour
{
    public GameObject Camera_1;
    public GameObject Camera_2;
    public int Manager;

    public void changeCamera()
    {
        GetComponent<Animator>().SetTrigger("Change");
    }

    public void ManageCamera()
    {
        if(Manager == 0)
        {
            Cam_2();
            Manager = 1;
        }
        else
        {
            Cam_1();
            Manager = 0;
        }
    }

    private void Cam_1()
    {
        Camera_1.SetActive(true);
        Camera_2.SetActive(false);
    }

    private void Cam_2()
    {
        Camera_1.SetActive(false);
        Camera_2.SetActive(true);
    }
}
