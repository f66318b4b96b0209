using UnityEngine;

public class DinoAnimCtrl : MonoBehaviour
{

    Animator mAnimator;

    private bool isDead;

    // Start is called before the first frame update
    void Start()
    {
        mAnimator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if(isDead)
        {
            mAnimator.SetTrigger("eating");
        }
    }

    /// <summary>
    /// Sets a flag; Update then sets the eating trigger on every frame afterwards.
    /// </summary>
    public void Death()
    {
        isDead = true;
    }
}
