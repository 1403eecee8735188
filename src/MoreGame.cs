/*
 * Drives a popup panel used in two modes: ShowMore hides the yes/no buttons and leaves the game
 * links and close button, while ShowExit hides the car container and shows yes/no for quitting.
 * The isMenu flag set by each Show method decides whether NO or CLOSE brings the container back
 * before hiding the panel.
 */
using UnityEngine;  
using UnityEngine.UI;  
using UnityEngine.Events;  
using UnityEngine.EventSystems;  

public class MoreGame : MonoBehaviour
{
    public static MoreGame instance;
    public Button yes;
    public Button no;
    public Button close;
    public Button game1;
    public Button game2;

    public GameObject CarContainer;
    private bool isMenu;//是从菜单打开的，用于关闭时是否打开Container

    private void Awake()
    {
        // Sets the static instance and wires the buttons, so every button field must be assigned
        // before the object wakes.
        instance = this;
        yes.onClick.AddListener(YES);
        no.onClick.AddListener(NO);
        close.onClick.AddListener(CLOSE);
        game1.onClick.AddListener(Game1);
        game2.onClick.AddListener(Game2);
    }

    public void Game1()
    {
        GameManagerA.OpenDownload("com.shoot.strike.fire.war.wt");
    }

    public void Game2()
    {
        GameManagerA.OpenDownload("com.sniper.shooter.killer.wl");
    }

    public void YES()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();//退出  
    }

    public void NO()
    {
        if (isMenu)
        {
            CarContainer.gameObject.SetActive(true);
        }
        this.gameObject.SetActive(false);
    }

    public void CLOSE()
    {
        if (isMenu)
        {
            CarContainer.gameObject.SetActive(true);
        }
        this.gameObject.SetActive(false);
    }

    public void ShowMore()
    {
        isMenu = false;
        this.gameObject.SetActive(true);
        yes.gameObject.SetActive(false);
        no.gameObject.SetActive(false);
    }

    public void ShowExit()
    {
        isMenu = true;
        this.gameObject.SetActive(true);
        CarContainer.gameObject.SetActive(false);
        yes.gameObject.SetActive(true);
        no.gameObject.SetActive(true);
    }
}
