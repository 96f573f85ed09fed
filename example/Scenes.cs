using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// Builds scene 0 (title) and scene 1 (game) in code, as Unity would load them from the scene
/// files, with plain Inspector values.
/// </summary>
public static class Scenes
{
    public static readonly List<GameObject> panels = new List<GameObject>();

    public static void Build(int index)
    {
        panels.Clear();
        if (index == 0)
        {
            Title();
        }
        else
        {
            Game();
        }
    }

    static void Title()
    {
        Make("Main Camera");
        GameObject canvas = Make("Canvas");
        MainMenu menu = Add<MainMenu>(canvas);
        Add<InitButton>(canvas);
        menu.howToPlay1 = Panel("HowToPlay1", canvas, false);
        menu.howToPlay2 = Panel("HowToPlay2", canvas, false);
        menu.ranking = Panel("Ranking", canvas, false);
        menu.rankingText = Add<Text>(Make("RankingText", menu.ranking));
        ScreenFader fader = Fader();
        GameObject play = Button("Play", canvas, () => fader.SwitchScene(1));
        Button("HowToPlay", canvas, menu.HowToPlay);
        Button("Ranking", canvas, menu.Ranking);
        Button("Exit", canvas, menu.QuitGame);
        Add<EventSystem>(Make("EventSystem")).firstSelectedGameObject = play;
        GameObject sound = Make("SoundManager");
        Add<AudioSource>(sound).loop = true;
        Add<SoundManager1>(sound);
    }

    static void Game()
    {
        GameObject camera = Make("Main Camera");
        Add<BackGroundCol>(Make("BackGround"));
        Tilemap ground = Add<Tilemap>(Make("Ground"));
        ground.gameObject.layer = LayerMask.NameToLayer("Ground");
        Add<BoxCollider2D>(ground.gameObject);
        Tilemap back = Add<Tilemap>(Make("BackTiles"));
        Tilemap spike = Add<Tilemap>(Make("Spike"));
        Add<BoxCollider2D>(spike.gameObject).isTrigger = true;
        Add<Spike>(spike.gameObject).damage = 1;

        GameObject prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        GameObject bat = Bat(prefabs);
        GameObject[] items = Items(prefabs);
        GameObject trigger = ScoreTrigger(prefabs);
        Add<TilemapGenetator>(Make("TilemapGenetator"), t =>
        {
            t.tilemap1 = ground;
            t.tile1 = new TileBase { name = "ProceduralTile_1" };
            t.tilemap2 = back;
            t.tile2 = new TileBase { name = "ProceduralTile_2" };
            t.spike = spike;
            t.spikeTile = new TileBase { name = "SpikeTile" };
            t.platforms = new[] { MovingPlatform(prefabs, false), TrapPlatform(prefabs, false) };
            t.Camera = camera;
            t.snake = Snake(prefabs);
            t.bat = bat;
            t.scoreTrigger = trigger;
            t.torch = Make("Torch", prefabs);
            t.maxTileLength = 6;
            t.tileHeight = 3;
        });
        Add<RandomManager>(Make("RandomManager", null, 0f, -7f), r =>
        {
            r.randomItemLevle1 = Fill(items, 4, 20);
            r.randomItemLevle2 = Fill(items, 8, 24);
            r.randomItemLevle3 = Fill(items, 9, 24);
            r.randomItemLevle4 = Fill(items, 9, 21);
            r.randomItemLevle5 = Fill(items, 9, 9);
            r.Bat = bat;
        });

        ScreenFader fader = Fader();
        GameObject canvas = Make("Canvas");
        MainMenu menu = Add<MainMenu>(canvas);
        menu.howToPlay1 = menu.howToPlay2 = menu.ranking = Make("Unused", canvas);
        menu.ranking.SetActive(false);
        InitButton init = Add<InitButton>(canvas);
        PauseMenu pause = Add<PauseMenu>(canvas);
        Add<ScoreText>(Add<Text>(Make("ScoreText", canvas)).gameObject).levelUp = 5;
        Add<LevelText>(Add<Text>(Make("LevelText", canvas)).gameObject);
        Add<SpeedText>(Add<Text>(Make("SpeedText", canvas)).gameObject);
        GameObject healthBar = Make("HealthBar", canvas);
        Add<Image>(healthBar);
        Add<HealthBar>(healthBar).healthText = Add<Text>(Make("HealthText", healthBar));
        GameObject healthReturn = Make("HealthReturn", canvas);
        GameObject returnBase = Panel("HealthReturnBase", healthReturn, true);
        Add<HealthReturn>(healthReturn).healthReturnBase = returnBase;
        GameObject returnBar = Make("HealthReturnBar", returnBase);
        Add<Image>(returnBar);
        Add<HealthReturnBar>(returnBar).text = Add<Text>(Make("HealthReturnText", returnBar));
        GameObject countDown = Make("CountDown", canvas);
        Add<CountDownTimer>(countDown).countdownText = Add<Text>(countDown);

        pause.pauseMenuUI = Panel("PauseMenu", canvas, false);
        Button("Resume", pause.pauseMenuUI, pause.UIBack);
        Button("Retry", pause.pauseMenuUI, () => fader.SwitchScene(1));
        Button("Title", pause.pauseMenuUI, () => fader.SwitchScene(0));
        Button("Quit", pause.pauseMenuUI, pause.QuitGame);
        GameObject gameOver = Panel("GameOver", canvas, false);
        Text endScore = Add<Text>(Make("EndScore", gameOver));
        init.GameOverSelect = Button("Restart", gameOver, () => fader.SwitchScene(1));
        Button("BackToTitle", gameOver, () => fader.SwitchScene(0));
        Button("GameOverQuit", gameOver, pause.QuitGame);
        Add<EventSystem>(Make("EventSystem"));
        GameObject sound = Make("SoundManager");
        Add<AudioSource>(sound);
        Add<SoundManager2>(sound);

        GameObject player = Make("Player", null, 0f, -3f);
        player.tag = "Player";
        Add<PlayerController>(player, p =>
        {
            p.runSpeed = 5f;
            p.jumpSpeed = 8f;
        });
        Add<PlayerHealth>(player, h =>
        {
            h.gameOverUI = gameOver;
            h.endScoreText = endScore;
            h.health = 5;
            h.numBlinks = 3;
            h.seconds = 0.1f;
            h.hitBoxCdTime = 1f;
        });
        Add<Rigidbody2D>(player);
        Add<Animator>(player).AddBehaviour("Fall", new FallState());
        Add<BoxCollider2D>(player);
        Add<CapsuleCollider2D>(player).isTrigger = true;
        Add<Renderer>(player);
        Engine.Touch(player, ground.gameObject);
    }

    static GameObject[] Items(GameObject prefabs)
    {
        var items = new List<GameObject>();
        foreach (int length in new[] { 4, 3, 2 })
        {
            items.Add(Floor(prefabs, "length" + length));
        }
        foreach (int length in new[] { 4, 3, 2 })
        {
            GameObject floor = Floor(prefabs, "Spikelength" + length);
            GameObject spikes = Make("Spikes", floor, 0f, 1f);
            Add<BoxCollider2D>(spikes).isTrigger = true;
            Add<Spike>(spikes).damage = 1;
            items.Add(floor);
        }
        GameObject snakeGround = Floor(prefabs, "SnakeGround");
        Snake(snakeGround).transform.position = new Vector2(0f, 1f);
        items.Add(snakeGround);
        items.Add(TrapPlatform(prefabs, true));
        items.Add(MovingPlatform(prefabs, true));
        return items.ToArray();
    }

    static GameObject[] Fill(GameObject[] pool, int kinds, int length)
    {
        return Enumerable.Range(0, length).Select(i => pool[i % kinds]).ToArray();
    }

    static GameObject Floor(GameObject prefabs, string name)
    {
        GameObject floor = Make(name, prefabs);
        floor.layer = LayerMask.NameToLayer("Ground");
        Add<BoxCollider2D>(floor);
        return Rising(floor);
    }

    static GameObject Rising(GameObject item)
    {
        Add<ItemMoving>(item);
        ScoreTrigger(item);
        return item;
    }

    static GameObject ScoreTrigger(GameObject parent)
    {
        GameObject trigger = Make("ScoreTrigger", parent, 0f, -1f);
        Add<BoxCollider2D>(trigger).isTrigger = true;
        Add<ScoreTrigger>(trigger);
        return trigger;
    }

    static GameObject Snake(GameObject parent)
    {
        GameObject snake = Make("Snake", parent);
        GameObject body = Make("SnakeBody", snake);
        Add<BoxCollider2D>(body);
        Add<Snake>(body, s =>
        {
            s.damage = 1;
            s.speed = 1f;
            s.waitTime = 1f;
            s.movePos = new[] { Make("Point1", snake).transform, Make("Point2", snake, 3f, 0f).transform };
        });
        return snake;
    }

    static GameObject Bat(GameObject prefabs)
    {
        GameObject bat = Make("Bat", prefabs);
        Add<BoxCollider2D>(bat);
        Add<Bat>(bat, b =>
        {
            b.damage = 1;
            b.speed = 2f;
            b.radius = 9f;
        });
        return bat;
    }

    static GameObject MovingPlatform(GameObject prefabs, bool rising)
    {
        GameObject holder = Make("MovingPlatform", prefabs);
        GameObject platform = Make("Platform", holder);
        platform.tag = "MovingPlatform";
        platform.layer = LayerMask.NameToLayer("MovingPlatform");
        Add<BoxCollider2D>(platform);
        Add<MovingPlatform>(platform, m =>
        {
            m.speed = 2f;
            m.waitTime1 = 1f;
            m.movePos = new[] { Make("Point1", holder, -2f, 0f).transform, Make("Point2", holder, 2f, 0f).transform };
        });
        return rising ? Rising(holder) : holder;
    }

    static GameObject TrapPlatform(GameObject prefabs, bool rising)
    {
        GameObject trap = Make("TrapPlatform", prefabs);
        trap.layer = LayerMask.NameToLayer("Ground");
        Add<BoxCollider2D>(trap);
        Add<Animator>(trap).AddClipEvents("Collapse", (0.5f, "DisableBoxCollider2D"), (1f, "DestoryTrapPlatform"));
        Add<TrapPlatform>(trap);
        return rising ? Rising(trap) : trap;
    }

    static ScreenFader Fader()
    {
        return Add<ScreenFader>(Make("ScreenFader"), f =>
        {
            f.img = new Texture();
            f.toblackspeed = 1f;
        });
    }

    static GameObject Button(string name, GameObject parent, UnityAction onClick)
    {
        GameObject button = Make(name, parent);
        Add<Button>(button).onClick.AddListener(onClick);
        Add<ButtonEvent>(button);
        return button;
    }

    static GameObject Panel(string name, GameObject parent, bool active)
    {
        GameObject panel = Make(name, parent);
        panel.SetActive(active);
        panels.Add(panel);
        return panel;
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f)
    {
        GameObject made = new GameObject(name);
        made.transform.position = new Vector2(x, y);
        if (parent != null)
        {
            made.transform.parent = parent.transform;
        }
        return made;
    }

    static T Add<T>(GameObject target, Action<T> set = null) where T : Component, new()
    {
        T component = target.AddComponent<T>();
        set?.Invoke(component);
        return component;
    }
}
