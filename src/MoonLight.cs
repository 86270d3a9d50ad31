/*
 * Spins this object 1 degree per frame about the y axis. A mouse click whose raycast hits this
 * object's own collider toggles isLight, which enables or disables both the main camera's
 * MKGlowFree component and the light object together.
 */
using MK.Glow;
using UnityEngine;
using UnityEngine.UI;

public class MoonLight : MonoBehaviour
{
    private bool isLight;
    public GameObject light;

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(0, 1, 0));
        if (Input.GetMouseButtonDown(0))
        {

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if(hit.transform.gameObject == this.gameObject)
                {
                    isLight = !isLight;
                    Camera.main.GetComponent<MKGlowFree>().enabled = isLight;
                    light.SetActive(isLight);
                }
            }
        }
    }
}
