/*
 * Two toggle buttons in the UI. One switches the _light object on and off, and the other switches
 * whether RayControl may move its placement point by setting rayControl.canMove. Neither button
 * keeps a separate flag: each reads its on/off state from the sprite currently on its Image. An on
 * state also gets a teal tint and an off state white.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuManager : MonoBehaviour
{
    public GameObject _light;

    public Button light_Btn;
    public Sprite light_on;
    public Sprite light_off;
    
    public Button pos_Btn;
    public Sprite pos_on;
    public Sprite pos_off;
    
    public RayControl rayControl;
    // Start is called before the first frame update
    void Start()
    {
        // Init must run before any click, because the handlers compare against the sprites it
        // sets. The light starts off and hidden, and positioning starts on.
        Init();
        light_Btn.onClick.AddListener(()=>{LightFun();});
        pos_Btn.onClick.AddListener(()=>{PosFun();});
    }
    
    void Init()
    {
        light_Btn.GetComponent<Image>().sprite = light_off;
        light_Btn.GetComponent<Image>().color = new Color32(255,255,255,255);
        
        pos_Btn.GetComponent<Image>().sprite = pos_on;
        pos_Btn.GetComponent<Image>().color = new Color32(0,255,180,255);
        _light.SetActive(false);
    }
    
    private void LightFun()
    {
        Debug.Log(light_Btn.GetComponent<Image>().sprite.name);
        // The current sprite is the state. Any sprite other than light_off counts as on, so the
        // next click turns the light off.
        if(light_Btn.GetComponent<Image>().sprite == light_off)
        {
            light_Btn.GetComponent<Image>().sprite = light_on;
            light_Btn.GetComponent<Image>().color = new Color32(0,255,180,255);
            _light.SetActive(true);
        }
        else
        {
            light_Btn.GetComponent<Image>().sprite = light_off;
            light_Btn.GetComponent<Image>().color = new Color32(255,255,255,255);
            _light.SetActive(false);
        }
    }
    
    private void PosFun()
    {
        Debug.Log(pos_Btn.GetComponent<Image>().sprite.name);
        if(pos_Btn.GetComponent<Image>().sprite == pos_on)
        {
            pos_Btn.GetComponent<Image>().sprite = pos_off;
            // With canMove false, RayControl.Update returns at once, so touches no longer move the
            // placement point.
            rayControl.canMove = false;
            pos_Btn.GetComponent<Image>().color = new Color32(255,255,255,255);
        }
        else
        {
            pos_Btn.GetComponent<Image>().sprite = pos_on;
            rayControl.canMove = true;
            pos_Btn.GetComponent<Image>().color = new Color32(0,255,180,255);
        }
    }
    
}
