// The host's part of the game, done in Unity by the editor and the player: the project settings, the
// prefabs, the three scenes built in code, the frames run for held keys, and a line of what is shown.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    static readonly Dictionary<string, KeyCode> keyNames = new Dictionary<string, KeyCode>
    {
        { "Left", KeyCode.LeftArrow }, { "Right", KeyCode.RightArrow }, { "Up", KeyCode.UpArrow },
        { "Down", KeyCode.DownArrow }, { "Z", KeyCode.Z }, { "X", KeyCode.X }, { "C", KeyCode.C }
    };
    static GameObject deathEffect, roller, laser, shot, backGround;

    static Game()
    {
        LayerMask.names[8] = "muteki";
        LayerMask.names[9] = "Enemy";
        LayerMask.names[10] = "Attack";
        Physics2D.IgnoreLayerCollision(8, 9);
        Physics2D.IgnoreLayerCollision(8, 10);

        deathEffect = Prefab("DeathEffect", 0.5f);
        deathEffect.tag = "Effect";
        roller = Attack("Roller", 0.5f, new Vector2(1f, 1f));
        laser = Attack("Laser", 0.5f, new Vector2(6f, 0.5f));
        laser.GetComponent<BoxCollider2D>().offset = new Vector2(3f, 0f);
        shot = Attack("Shot", 0f, new Vector2(0.3f, 0.3f));
        shot.AddComponent<Rigidbody2D>();
        backGround = Prefab("BackGround", 0f);
        backGround.transform.localScale = new Vector3(4f, 6f, 1f);

        Application.AddLevel("TitleScene", BuildTitle);
        // Each enemy: x, move_pattern, attack_kind, attack_wait.
        Application.AddLevel("Stage1", () => BuildStage(new[] { 16f, 4, 0, 1.5f }, new[] { 32f, 0, 1, 2f }, new[] { 40f, 2, 2, 1f }));
        Application.AddLevel("Stage2", () => BuildStage(new[] { 20f, 1, 0, 1.5f }, new[] { 35f, 3, 1, 2f }));
    }

    // Loads the title as the game starts, with no key held.
    public static string Begin()
    {
        Input.SetKeys(new KeyCode[0]);
        Application.LoadLevel("TitleScene");
        Application.EndFrame();
        return Status();
    }

    // Holds the keys of a line such as "Right+Z 0.5" for that many seconds at 50 frames a second.
    public static string Play(string line)
    {
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        float seconds;
        if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            return "expected: keys seconds";
        }
        List<KeyCode> keys = new List<KeyCode>();
        foreach (string name in words[0] == "-" ? new string[0] : words[0].Split('+'))
        {
            if (!keyNames.ContainsKey(name))
            {
                return "unknown key: " + name;
            }
            keys.Add(keyNames[name]);
        }
        Input.SetKeys(keys);
        int frames = (int)System.Math.Round(seconds / Time.deltaTime);
        for (int frame = 0; frame < frames; frame++)
        {
            Application.RunFrame();
        }
        return Status();
    }

    public static string Status()
    {
        PlayState playState = PlayState.Instance;
        string status = Application.loadedLevelName + " | lives " + playState.life + " | style " + playState.charaKind;
        GameObject player = GameObject.Find("player");
        if (player == null)
        {
            return status;
        }
        status += " | player " + Show(player.transform.position) + " | camera " + Show(GameObject.Find("Main Camera").transform.position) + " | enemies";
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            status += " " + Show(enemy.transform.position);
        }
        status += " | attacks " + (GameObject.FindGameObjectsWithTag("Attack").Length + GameObject.FindGameObjectsWithTag("PlayerAttack").Length);
        status += " | effects " + GameObject.FindGameObjectsWithTag("Effect").Length + " |";
        foreach (string path in new[] { "Canvas/Text", "Canvas2/Text 1", "Canvas2/Text 2", "Canvas2/Text" })
        {
            string text = GameObject.Find(path).GetComponent<Text>().text;
            if (text != "" && (path != "Canvas/Text" || GameObject.Find("Canvas").GetComponent<Canvas>().enabled))
            {
                status += " \"" + text.Replace("\n", " ") + "\"";
            }
        }
        return status + " | fade " + GameObject.Find("Canvas/Panel").GetComponent<Image>().color.a.ToString("0.00");
    }

    static string Show(Vector3 position)
    {
        return "(" + position.x.ToString("0.0") + ", " + position.y.ToString("0.0") + ")";
    }

    static GameObject Prefab(string name, float clip)
    {
        GameObject prefab = new GameObject(name, true);
        prefab.AddComponent<SpriteRenderer>();
        if (clip > 0f)
        {
            prefab.AddComponent<Animation>().length = clip;
            prefab.AddComponent<OnAnimationFinish>();
        }
        return prefab;
    }

    static GameObject Attack(string name, float clip, Vector2 size)
    {
        GameObject prefab = Prefab(name, clip);
        prefab.tag = "PlayerAttack";
        prefab.layer = 10;
        Box(prefab, size.x, size.y, true);
        prefab.AddComponent<shot>().deathEfPrefab = deathEffect;
        return prefab;
    }

    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject made = new GameObject(name);
        made.transform.position = new Vector3(x, y, 0f);
        made.transform.SetParent(parent);
        return made;
    }

    static BoxCollider2D Box(GameObject owner, float width, float height, bool isTrigger)
    {
        BoxCollider2D box = owner.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        return box;
    }

    static GameObject Solid(string name, string tag, float x, float y, float width, float height)
    {
        GameObject solid = Make(name, x, y);
        solid.tag = tag;
        Box(solid, width, height, false);
        return solid;
    }

    static void BuildTitle()
    {
        GameObject playState = Make("PlayState", 0f, 0f);
        playState.AddComponent<PlayState>();
        playState.AddComponent<Singleton>();
        Make("TitleGC", 0f, 0f).AddComponent<TitleGC>();
    }

    // Floor tops are at y 0. From the left: a wall, the start at x 0, dust at 5, a pit at 22 to 25 whose
    // kill zone carries gameover, a pit at 45 to 48 with the solid "gameover" at its bottom, the goal at 56.
    static void BuildStage(params float[][] enemies)
    {
        GameObject camera = Make("Main Camera", 0f, 1.5f);
        camera.AddComponent<MainCamera>();
        Make("BackGroundCreator", 0f, 2f).AddComponent<BackGroundCreator>().backGroundPrefab = backGround;
        Canvas canvas = Make("Canvas", 0f, 0f).AddComponent<Canvas>();
        canvas.enabled = false;
        Make("Text", 0f, 0f, canvas.transform).AddComponent<Text>();
        Make("Panel", 0f, 0f, canvas.transform).AddComponent<Image>();
        GameObject canvas2 = Make("Canvas2", 0f, 0f);
        foreach (string name in new[] { "Text", "Text 1", "Text 2" })
        {
            Make(name, 0f, 0f, canvas2.transform).AddComponent<Text>();
        }

        GameObject player = Character("player", "Player", 0, 0f);
        player.AddComponent<SpriteRenderer>();
        Ika_controller controller = player.AddComponent<Ika_controller>();
        controller.attackRollerPrefab = roller;
        controller.attackChargerPrefab = laser;
        controller.attackShooterPrefab = shot;
        controller.deathEfPrefab = deathEffect;
        controller.bulletLine = player.transform.FindChild("BulletLine").gameObject;
        controller.bulletLine.AddComponent<BulletLine>();
        controller.gage = player.transform.FindChild("Gage").gameObject;
        controller.canvas = canvas;

        Solid("Floor", "Floor", 9f, -0.5f, 26f, 1f);
        Solid("Floor", "Floor", 35f, -0.5f, 20f, 1f);
        Solid("Floor", "Floor", 55f, -0.5f, 14f, 1f);
        Solid("Wall", "Wall", -3.25f, 2f, 0.5f, 4f);
        Solid("Wall", "Wall", 60.25f, 2f, 0.5f, 4f);
        GameObject killZone = Make("KillZone", 23.5f, -4f);
        Box(killZone, 3f, 1f, true);
        killZone.AddComponent<gameover>().deathEfPrefab = deathEffect;
        Solid("gameover", "Untagged", 46.5f, -4f, 3f, 1f);
        GameObject dustCloud = Make("Dust", 5f, 1f);
        Box(dustCloud, 1f, 6f, true);
        dustCloud.AddComponent<dust>();
        GameObject goal = Make("Goal", 56f, 1f);
        Box(goal, 1f, 2f, true);
        goal.AddComponent<Goal>();

        foreach (float[] setting in enemies)
        {
            GameObject body = Character("Enemy", "Enemy", 9, setting[0]);
            Box(body, 1f, 1f, true);
            Enemy enemy = body.AddComponent<Enemy>();
            enemy.move_pattern = (int)setting[1];
            enemy.attack_kind = (int)setting[2];
            enemy.attack_wait = setting[3];
            enemy.attackRollerPrefab = roller;
            enemy.attackChargerPrefab = laser;
            enemy.attackShooterPrefab = shot;
            enemy.deathEfPrefab = deathEffect;
            enemy.bulletLine = body.transform.FindChild("BulletLine").gameObject;
            enemy.gage = body.transform.FindChild("Gage").gameObject;
        }
    }

    // A body standing on the floor with a solid box, an aim line one unit to its right and a gauge above.
    static GameObject Character(string name, string tag, int layer, float x)
    {
        GameObject body = Make(name, x, 0.5f);
        body.tag = tag;
        body.layer = layer;
        body.AddComponent<Rigidbody2D>();
        Box(body, 1f, 1f, false);
        Make("BulletLine", x + 1f, 0.5f, body.transform).AddComponent<SpriteRenderer>();
        Make("Gage", x, 1.2f, body.transform).transform.localScale = new Vector3(1f, 0.2f, 1f);
        return body;
    }
}
