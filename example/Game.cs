// Plays Unity's part for src/: builds each scene's objects that the scripts look up or are handed (blank
// placeholders), runs frames of 1/60 s, passes commands on as touches, keys and clicks, and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Game
{
    private static readonly Dictionary<Unit, bool> swinging = new Dictionary<Unit, bool>();

    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Start();
        Console.WriteLine("commands: frames N, axis Horizontal|Vertical V, drag X Y, release, click NAME, slider V, show");
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>Starts the game anew at the loading screen, which brings up the menu.</summary>
    public static void Start()
    {
        Engine.Reset();
        swinging.Clear();
        CurrentScene.sceneId = "Menu";
        SceneManager.scenes["Load"] = Load;
        SceneManager.scenes["Menu"] = Menu;
        SceneManager.scenes["Scene1"] = SceneManager.scenes["Scene2"] = Level;
        SceneManager.LoadScene("Load");
    }

    /// <summary>Carries out one command line.</summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        try
        {
            switch (words.FirstOrDefault())
            {
                case "frames":
                    for (int n = (int)Number(1); n > 0; n--)
                        Frame();
                    return;
                case "axis":
                    Input.SetAxis(words[1], Math.Clamp(Number(2), -1, 1));
                    return;
                case "drag" when Find<Stick>("Stick") is Stick stick:
                    var touch = new PointerEventData { position = new Vector2(Number(1), Number(2)) };
                    stick.OnPointerDown(touch);
                    stick.OnDrag(touch);
                    return;
                case "release" when Find<Stick>("Stick") is Stick stick:
                    stick.OnPointerUp(new PointerEventData());
                    return;
                case "click" when Find<Button>(words[1]) is Button button:
                    button.onClick.Invoke();
                    return;
                case "slider" when Find<Slider>("Slider") is Slider slider:
                    slider.value = Number(1);
                    return;
                case "show":
                    Show();
                    return;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { }
        Console.WriteLine("not known here: " + line);
    }

    private static T Find<T>(string name) where T : class => GameObject.Find(name)?.GetComponent<T>();

    /// <summary>A frame, then the swing that animation would play: on the frame a fighter's isAttack turns
    /// true, its weapon touches each fighter of the other side within 1.6 units.</summary>
    private static void Frame()
    {
        Engine.Frame(1 / 60f);
        Unit[] fighters = Object.FindObjectsOfType<Unit>();
        foreach (Unit fighter in fighters)
        {
            if (fighter.isAttack && !swinging.GetValueOrDefault(fighter))
                foreach (Unit other in fighters.Where(o => (o is Player) != (fighter is Player)))
                    if (Vector3.Distance(fighter.transform.position, other.transform.position) <= 1.6f)
                        other.gameObject.SendMessage("OnTriggerEnter", fighter.transform.GetChild(0).GetComponent<Collider>());
            swinging[fighter] = fighter.isAttack;
        }
    }

    private static void Show()
    {
        Console.WriteLine($"scene {SceneManager.GetActiveScene().name}, volume {AudioListener.volume}, timeScale {Time.timeScale}");
        foreach (GameObject shown in Object.FindObjectsOfType<GameObject>())
        {
            Animator animator = shown.GetComponent<Animator>();
            string what = (animator != null || shown.GetComponent<Camera>() != null ? $" at {shown.transform.position}" : "")
                + (animator != null ? $" {(CharacterState)animator.GetInteger("State")}" : "")
                + (shown.GetComponent<Text>() is Text text ? $" \"{text.text}\"" : "")
                + (shown.GetComponent<Image>() is Image image ? $" fill {image.fillAmount:0.##}" : "")
                + (shown.transform is RectTransform rect ? $" at ({rect.anchoredPosition.x:0.#}, {rect.anchoredPosition.y:0.#})" : "");
            if (what != "")
                Console.WriteLine(shown.name + what);
        }
    }

    private static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var made = new GameObject(name, components);
        made.transform.parent = parent;
        return made;
    }

    private static T Make<T>(string name, Transform parent = null) where T : Component => Make(name, parent, typeof(T)).GetComponent<T>();
    private static void Button(string name, Action onClick, Transform parent = null) => Make<Button>(name, parent).onClick.AddListener(onClick);

    private static Text Text(string name, string text, Transform parent = null)
    {
        Text made = Make<Text>(name, parent);
        made.text = text;
        return made;
    }

    private static void Load()
    {
        Make<AudioAdsController>("AudioAds");
        Loading loading = Make<Loading>("Loading");
        loading.process = Make<Image>("Bar");
        loading.process.fillAmount = 0;
        loading.text = Text("Percent", "");
    }

    private static void Menu()
    {
        MenuController menu = Make<MenuController>("MenuController");
        Make<Slider>("Slider", Make("Option", null).transform);
        Transform play = Make("Play", null).transform;
        Button("Forest", menu.Forest, play);
        Button("Castle", menu.Castle, play);
        Button("PlayButton", menu.Play);
        Button("OptionButton", menu.Option);
        Button("ExitButton", menu.Exit);
    }

    private static void Level()
    {
        UIController canvas = Make<UIController>("Canvas");
        canvas.health = Make<Image>("Health");
        canvas.countText = Text("Count", "10");
        canvas.endPanel = Make("EndPanel", null);
        canvas.pausePanel = Make("PausePanel", null);
        canvas.record = Text("Record", "", canvas.endPanel.transform);
        canvas.result = Text("Result", "", canvas.endPanel.transform);

        GameObject stick = Make("Stick", null, typeof(RectTransform), typeof(Image), typeof(Stick));
        stick.transform.position = new Vector3(150, 150);
        ((RectTransform)stick.transform).sizeDelta = new Vector2(200, 200);
        ((RectTransform)Make("Knob", stick.transform, typeof(RectTransform), typeof(Image)).transform).sizeDelta = new Vector2(100, 100);

        Player player = Make("Player", null, typeof(Animator), typeof(Rigidbody), typeof(Player)).GetComponent<Player>();
        player.gameObject.tag = "Player";
        Make("Knife", player.transform, typeof(Collider)).tag = "Tool";
        player.stick = stick.GetComponent<Stick>();
        player.canvas = canvas;
        for (int i = 1; i <= 10; i++)
        {
            Enemy enemy = Make("Enemy" + i, null, typeof(Animator), typeof(Enemy)).GetComponent<Enemy>();
            enemy.transform.position = new Vector3(i % 2 == 0 ? 3 : -3, 0, 6 + 6 * i);
            Make("Weapon", enemy.transform, typeof(Collider)).tag = "Enemy";
            enemy.canvas = canvas;
        }
        Make("Camera", null, typeof(Camera), typeof(CameraTransform)).transform.position = new Vector3(0, 3, -5);

        Button("Attack", player.Attack);
        Button("Jump", player.Jump);
        Button("Pause", canvas.Pause);
        Button("Continue", canvas.Continue, canvas.pausePanel.transform);
        foreach (Transform panel in new[] { canvas.pausePanel.transform, canvas.endPanel.transform })
        {
            Button("Restart", canvas.Restart, panel);
            Button("Menu", canvas.Menu, panel);
        }
        Button("Next", canvas.Next, canvas.endPanel.transform);
        canvas.endPanel.SetActive(false);
        canvas.pausePanel.SetActive(false);
        Make("Target", null, typeof(Text), typeof(TargetText)).GetComponent<Text>().text = "Target";
    }
}
