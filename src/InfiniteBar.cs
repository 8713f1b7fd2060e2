/*
 * Drives the Image's fill back and forth as an endless progress bar. Progress rises to 1 while
 * filling from origin 0, then the origin flips to 1 and progress falls back to 0. fillAmount is
 * always the Anim curve evaluated at the current progress.
 */
using UnityEngine;

public class InfiniteBar : MonoBehaviour
{
    public float speed;
    private bool toRight;
    private UnityEngine.UI.Image foreGround;
    public AnimationCurve Anim;
    private float progress;

    private void OnEnable()
    {
        toRight = true;
        if (GetComponent<UnityEngine.UI.Image>())
        {
            foreGround = GetComponent<UnityEngine.UI.Image>();
            foreGround.fillAmount = 0;
            foreGround.fillOrigin = 0;
        }
        else
            Destroy(this);
    }

    private void Update()
    {
        if (toRight)
        {
            if (progress < 1)
            {
                // progress may step slightly past 1 before the next frame switches direction, and
                // the curve is evaluated at that value.
                foreGround.fillAmount = Anim.Evaluate(progress += Time.deltaTime * speed);
            }
            else
            {
                // Flipping the origin at full fill makes the falling progress drain the bar toward
                // the other end.
                foreGround.fillOrigin = 1 ;
                toRight = false;
            }               
        }

       else
        {
            if (progress > 0)
            {                
                foreGround.fillAmount = Anim.Evaluate(progress -= Time.deltaTime * speed);
            }
           else
            {
                foreGround.fillOrigin = 0;
               foreGround.fillAmount = 0;
                toRight = true;
            }
            
        }
    }
}
