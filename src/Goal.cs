/*
 * Stage goal and HUD. On load it shows the scene name and lives for one second, and on Stage1 it
 * cycles tutorial tips in ten-second steps until 40 s. When a Player-tagged trigger reaches the
 * goal, it shows the clear message and, two seconds later, loads the next numbered stage, or the
 * title after the last one.
 */
using UnityEngine;
using UnityEngine.UI;

public class Goal : MonoBehaviour {
    public bool isStageClear;
    public float timer;
    public int nstage = 2;
    public float UItimer;
    public Text tips;
    void Start()
    {
        isStageClear = false;
        timer = 0f;
        UItimer = 0;
        GameObject playState = GameObject.Find("PlayState");
        GameObject.Find("Canvas2/Text 1").GetComponent<Text>().text = Application.loadedLevelName;
        // Lives are read from the PlayState object found by name.
        GameObject.Find("Canvas2/Text 2").GetComponent<Text>().text = "残機 " + playState.GetComponent<PlayState>().life;
        if (Application.loadedLevelName == "Stage1")
        {
            // tips is looked up only on Stage1, and Update writes it only there.
            tips = GameObject.Find("Canvas2/Text").GetComponent<Text>();
        }
    }

    void Update()
    {
        UItimer += Time.deltaTime;
        if (Application.loadedLevelName == "Stage1")
        {
            if (UItimer < 10.0f)
            {
                tips.text = "基本操作Zでジャンプ　Xで攻撃\nチャージャーのみX長押し後に離すと攻撃";
            }
            else if (UItimer < 20.0f)
            {
                tips.text = "シューター、チャージャーは矢印キー↑、↓でそれぞれ照準を合わせることができる";
            }
            else if (UItimer < 30.0f)
            {
                tips.text = "ローラーは移動速度が速く、攻撃中は無敵\nタイミング次第でレーザーをかわせることも";
            }
            else if (UItimer < 40.0f)
            {
                tips.text = "初心者向け:チャージャー　中級差向け:シューター　上級者向け　ローラー";
            }
            else
            {
                tips.text = string.Empty;
            }
        }
        // From the first second on, both intro texts are cleared again every frame.
        if (UItimer >= 1.0f)
        {
            GameObject.Find("Canvas2/Text 1").GetComponent<Text>().text = string.Empty;
            GameObject.Find("Canvas2/Text 2").GetComponent<Text>().text = string.Empty;
        }
        if (isStageClear)
        {
            timer += Time.deltaTime;
           
            // Runs on every frame from 2 s on, until the new scene replaces this object.
            if (timer >= 2.0f)
            {
                // Stage names follow "Stage" plus a number: with nstage 2, Stage1 loads Stage2 and
                // Stage2 loads TitleScene.
                for (int i = 1; i < nstage; i++)
                {
                    if (Application.loadedLevelName == "Stage" + i)
                    {
                        int n = i + 1;
                        Application.LoadLevel("Stage" + n);
                    }
                }
                if (Application.loadedLevelName == "Stage" + nstage)
                {
                    Application.LoadLevel("TitleScene");
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col2d)
    {
        if (col2d.tag == "Player")
        {
            isStageClear = true;
            GameObject.Find("Canvas").GetComponent<Canvas>().enabled = true;
            GameObject.Find("Canvas/Text").GetComponent<Text>().text = "Game Clear!!";
        }
    }
}
