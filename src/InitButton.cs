/*
 * Keeps some UI button selected. While MainMenu.isPaused is false, StartSet runs each frame: it
 * records the current selection or, when the selection has become null, reselects the last
 * recorded one. The other public methods save and restore selections for the title screen, game
 * over and How to Play. The static instance points at the most recently started copy, so other
 * scripts can call these methods.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class InitButton : MonoBehaviour
{
    private GameObject lastSelect;
    private GameObject firstSelect;
    private GameObject howToPlaySelect;
    public GameObject GameOverSelect;
    public static InitButton instance;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        // Until a selection is recorded, StartSet restores this blank object rather than null.
        lastSelect = new GameObject();
    }

    // Update is called once per frame
    void Update()
    {
        if(!MainMenu.isPaused){
            StartSet();
        }
    }


/*==========メソッド==========*/

    // 残りのボタン（Exit、もう一回、メインメニューに戻る）が選択されているかの監視
    public void StartSet(){
        /*
        OnDisableでSetNullを実行してから、Update直後に何かボタン選択がなされていて、currentSelectedGameObjectがnullじゃない
        →ボタン選択した際に、lastSelectに選択したボタンを格納する

        OnDisableでSetNullを実行してから、Update直後に何かボタン選択がなされていない、currentSelectedGameObjectがnull
        → lastSelect（選択したばかりのボタン）に戻す
                    → カーソルで残りボタンのどれかを選択 → EventSystemがボタンを選択 
                    → currentSelectedGameObjectが今所有しているGameObject（ボタン）を取得し、
                    → lastSelectに格納する
        */
        if(EventSystem.current.currentSelectedGameObject == null){
            EventSystem.current.SetSelectedGameObject(lastSelect);
        } else {
            lastSelect = EventSystem.current.currentSelectedGameObject;
        }
    }

    //タイトルの最初のボタンPlay
    public void SaveSelect(){
        firstSelect = EventSystem.current.currentSelectedGameObject;
    }
    public void SetSelect(){
        EventSystem.current.SetSelectedGameObject(firstSelect);
    }


    //死亡時の最初のボタンGameRestart
    public void GameOverSet(){
        EventSystem.current.SetSelectedGameObject(GameOverSelect);
    }

    //ボタンをnullに（PauseMenu()の解除時に、今と同じボタン選択状態を再現させるのに必要（再再現））
    public void SetNull(){
        EventSystem.current.SetSelectedGameObject(null);
    }

    //How to Play の時に戻る
    public void SetHowToPlay(){
        // This copies the last recorded selection, so SetHowToPlayBack can return to it even after
        // StartSet overwrites lastSelect.
        howToPlaySelect = lastSelect;
    }

    public void SetHowToPlayBack(){
        EventSystem.current.SetSelectedGameObject(howToPlaySelect);
    }
}
