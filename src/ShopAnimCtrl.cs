/*
 * Fires the enter and exit Animator triggers and activates the shop or main menu panel. ShopEnter
 * and MenuEnter only enable a panel and never disable one.
 */
using UnityEngine;

public class ShopAnimCtrl : MonoBehaviour
{
    private Animator mAnimator;
    public GameObject shopMenu;
    public GameObject mainMenu;

    private void Awake()
    {
        mAnimator = GetComponent<Animator>();
    }

    public void Enter()
    {
        mAnimator.SetTrigger("enter");
    }

    public void Exit()
    {
        mAnimator.SetTrigger("exit");
    }

    public void ShopEnter()
    {
        shopMenu.SetActive(true);
    }

    public void MenuEnter()
    {
        mainMenu.SetActive(true);
    }
}
