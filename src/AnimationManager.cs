/*
 * Puts child objects into a start state when this component starts and puts them back when it is
 * destroyed, choosing what to do by the game object's name. For three names, Start hides the first
 * child and shows the second, and OnDestroy reverses that swap. For the other two names, Start
 * plays an Animator clip on the first child at normal speed, and OnDestroy holds that clip on its
 * first frame. Any other name leaves the children untouched in both methods. The object must have
 * the expected children, because GetChild throws for an index past the child count, and the
 * Animator cases need an Animator on child 0.
 */
using UnityEngine;

public class AnimationManager : MonoBehaviour
{
    public bool isfOGuangSi;
    public bool isBaoGuoSI;
    public bool isTiantan;
    public bool isjinzita;
    public bool isyangshidalou;

    private void OnEnable()
    {
        
    }

    private void Start()
    {
        // name is the GameObject's name, so renaming the object in the scene changes which case
        // runs, and the match is exact and case-sensitive.
        switch (name)
        {
            case "FoGuangSi":
                // The swap happens only when child 0 is active, so if it is already hidden the
                // children are left as they are.
                if (gameObject.transform.GetChild(0).gameObject.activeSelf)
                {
                    gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    gameObject.transform.GetChild(1).gameObject.SetActive(true);
                }
                break;
            case "BaoGuoSi":
                if (gameObject.transform.GetChild(0).gameObject.activeSelf)
                {
                    gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    gameObject.transform.GetChild(1).gameObject.SetActive(true);
                }
                break;
            case "TianTan":
                if (gameObject.transform.GetChild(0).gameObject.activeSelf)
                {
                    gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    gameObject.transform.GetChild(1).gameObject.SetActive(true);
                }
                break;
            case "JinZiTa":
                // Speed is set back to 1 because a speed of 0, as OnDestroy sets, would hold the
                // clip still.
                gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("Open");//播放指定名称为“Open”的动画片段
                gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().speed = 1;//设置动画播放速度为1，正常速度
                break;
            case "YangShiDaLou":
                // The state name here is "OPen", and it must match the Animator state exactly.
                gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("OPen");//播放指定名称为“OPen”的动画片段
                gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().speed = 1;//设置动画播放速度为1，正常速度
                break;

            default:
                break;

        }
    }
    private void OnDestroy()
    {
        // Mirrors Start so the children return to their first state, and it runs whenever the
        // component or its object is destroyed, scene unloads included.
        switch (name)
        {
            case "FoGuangSi":
                // The swap is reversed only when child 0 is inactive, so running this again leaves
                // the state unchanged.
                if (!gameObject.transform.GetChild(0).gameObject.activeSelf)
                {
                    gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    gameObject.transform.GetChild(1).gameObject.SetActive(false);
                }
                break;
            case "BaoGuoSi":
                if (!gameObject.transform.GetChild(0).gameObject.activeSelf)
                {
                    gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    gameObject.transform.GetChild(1).gameObject.SetActive(false);
                }
                break;
            case "TianTan":
                if (!gameObject.transform.GetChild(0).gameObject.activeSelf)
                {
                    gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    gameObject.transform.GetChild(1).gameObject.SetActive(false);
                }
                break;
            case "JinZiTa":
                // Only an enabled Animator is reset: Play with layer -1 and normalized time 0
                // jumps to the first frame, speed 0 holds it there, and Update(0) applies that
                // pose right away.
                if (gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled)
                {
                    gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("Open", -1, 0f);//播放指定名称为“Open”的动画片段的第一帧
                    gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().speed = 0f;//设置动画播放速度为0
                    gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().Update(0f);//手动刷新动画，此处如果没有会先显示动画后几帧，再切换到第一帧

                }
                break;
            case "YangShiDaLou":
                if (gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled)
                {
                    gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("OPen", -1,0f);//播放指定名称为“OPen”的动画片段的第一帧
                    gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().speed = 0;
                    gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().Update(0f);//手动刷新动画，此处如果没有会先显示动画后几帧，再切换到第一帧
                }
                break;
            default:
                break;

        }
    }
}
