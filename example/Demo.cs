// The host's part for the Demo scene: builds it, calls Start, steps the frames and runs the commands read.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Statics outlive a run, and the tests start the program many times in one process, so each run
// first restores normal time and the playing flag.
Time.timeScale = 1;
Application.isPlaying = true;
// LoadScene empties the object list and then calls this hook, so the hook must be set first.
SceneManager.build = Build;
SceneManager.LoadScene("Demo");
string line;
// The playing flag is checked before each read, so once Quit clears it, the commands still waiting
// are never run.
while (Application.isPlaying && (line = Console.ReadLine()) != null)
{
    // Only what a command changed is printed: a line of the new state that cannot be removed from
    // the old snapshot is new. So a bar going from 1 to 0.8 prints only its 0.8 line, and lines
    // that vanished print nothing.
    List<string> before = State();
    Run(line.Split(' '));
    foreach (string change in State())
    {
        if (!before.Remove(change))
        {
            Console.WriteLine(change);
        }
    }
}

// Each call makes a separate sprite holding only a name; State reports sprites by name, so sprites
// with equal names look alike there.
static Sprite Art(string name) => new Sprite { name = name };

static GameObject Make(string name, string sprite = null, float x = 0, float y = 0)
{
    GameObject gameObject = new GameObject(name);
    gameObject.transform.position = new Vector2(x, y);
    // Every object gets a box collider; only the two door objects start as triggers.
    gameObject.AddComponent<BoxCollider2D>().isTrigger = name.EndsWith("Door");
    if (sprite != null)
    {
        gameObject.AddComponent<SpriteRenderer>().sprite = Art(sprite);
    }
    return gameObject;
}

// The camera rises to y 30, then goes left to the classroom, left of its door.
static void Build(string sceneName)
{
    Focus focus = Make("Main Camera").AddComponent<Focus>();
    focus.bottom = Make("Edge", null, 0, -6).transform;
    focus.bottom.gameObject.tag = "Edge";
    Make("Floor").tag = "Floor";
    Transform bed = Make("Bed", "Bed").transform;
    // Index 0 is for the bed, 1 the old man and 2 the classroom; both doors get the classroom
    // pair.
    Transform[] angels = { Make("BedAngel", "Angel").transform, Make("OldManAngel", "Angel").transform, Make("ClassAngel", "Angel").transform };
    Transform[] demons = { Make("BedDemon", "Demon").transform, Make("OldManDemon", "Demon").transform, Make("ClassDemon", "Demon").transform };
    Space space = Make("Space", "SpaceUp").AddComponent<Space>();
    space.sprites = new[] { space.GetComponent<SpriteRenderer>().sprite, Art("SpaceDown"), Art("SpaceDown2") };
    foreach (Door door in new[] { Make("HomeDoor", "DoorClosed", 5).AddComponent<Door>(), Make("ClassRoomDoor", "DoorClosed", -20, 30).AddComponent<Door>() })
    {
        door.sprites = new[] { door.GetComponent<SpriteRenderer>().sprite, Art("DoorOpen") };
        door.angel = angels[2].gameObject;
        door.demon = demons[2].gameObject;
    }
    Make("WheelChair", "WheelChair");
    OldMan oldMan = Make("OldMan", "OldMan").AddComponent<OldMan>();
    oldMan.chair = Art("OldManWithChair");
    oldMan.angel = angels[1].gameObject;
    oldMan.demon = demons[1].gameObject;
    // Ask and Thanks join the old man's children in this order, so GetChild(0) is Ask and
    // GetChild(1) is Thanks.
    Make("Ask", "Ask").transform.SetParent(oldMan.transform);
    Make("Thanks", "Thanks").transform.SetParent(oldMan.transform);
    Lift lift = Make("Lift", "Lift", 18).AddComponent<Lift>();
    lift.points = new[] { Make("LiftTop", null, 18, 30).transform, Make("LiftBottom", null, 18).transform };
    lift.cam = focus;
    Formula formula = Make("FormulaController").AddComponent<Formula>();
    // Six spawn points two apart at height 36: x runs from -30 for i 0 to -20 for i 5.
    formula.spawns = Enumerable.Range(0, 6).Select(i => Make("Spawn" + i, null, -30 + 2 * i, 36).transform).ToArray();
    formula.formulaPre = Make("Formula", "Formula");
    // Out of the scene list, the template gets no messages and is never found or reported; its
    // clones join the list when made.
    SceneManager.objects.Remove(formula.formulaPre);
    Make("ButtonController").AddComponent<ButtonController>();

    Player player = Make("Player", "Player").AddComponent<Player>();
    player.GetComponent<SpriteRenderer>().enabled = false;
    player.gameObject.AddComponent<Rigidbody2D>();
    player.gameObject.AddComponent<Animator>();
    player.cam = focus;
    player.bed = bed;
    player.emptyBed = Art("EmptyBed");
    player.wakeUpBar = Make("WakeUpBar").AddComponent<Slider>();
    player.space = space;
    player.angels = angels;
    player.demons = demons;
    player.knowledgeBar = Make("KnowledgeBar").AddComponent<Slider>();
    player.angelWin = Make("AngelWin", "AngelWin");
    player.demonWin = Make("DemonWin", "DemonWin");
    // These are hidden before Start is sent, and Send skips inactive objects, so these eight get
    // no Start.
    foreach (string name in new[] { "OldManAngel", "OldManDemon", "ClassAngel", "ClassDemon", "Ask", "Thanks", "AngelWin", "DemonWin" })
    {
        GameObject.Find(name).SetActive(false);
    }
    Send("Start");
}

static void Frames(int count)
{
    for (int i = 0; i < count; i++)
    {
        // Each frame lasts one fixed step times the time scale: 0.02 seconds at scale 1, zero when
        // paused.
        Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
        if (Time.timeScale > 0)
        {
            Send("FixedUpdate");
        }
        Send("Update");
        // Cleared after the first frame, so GetKeyDown is true only then, while held keys stay
        // down throughout.
        Input.keysDown.Clear();
    }
}

static void Send(string message)
{
    // A copy, since handlers can add clones or reload the scene during the pass, which would break
    // iterating the live list.
    foreach (GameObject gameObject in SceneManager.objects.ToArray())
    {
        if (gameObject.activeSelf)
        {
            gameObject.SendMessage(message);
        }
    }
}

static void Run(string[] words)
{
    string command = words[0];
    GameObject player = GameObject.Find("Player");
    GameObject other = GameObject.Find(words.ElementAtOrDefault(1));
    if (command == "press")
    {
        int frames = 1;
        foreach (string word in words.Skip(1))
        {
            // A number sets the frame count, the last one winning; all named keys are held
            // together.
            if (int.TryParse(word, out int count))
            {
                frames = count;
            }
            else if (Enum.TryParse(word, out KeyCode key))
            {
                Input.keys.Add(key);
            }
            else
            {
                Console.WriteLine("unknown key: " + word);
            }
        }
        Input.keysDown.AddRange(Input.keys);
        Frames(frames);
        Input.keys.Clear();
    }
    else if (command == "wait" && float.TryParse(words.ElementAtOrDefault(1), out float seconds))
    {
        // Whole frames of 0.02 seconds regardless of time scale: wait 0.2 is 10 frames, wait 90 is
        // 4500.
        Frames((int)MathF.Round(seconds / Time.fixedDeltaTime));
    }
    else if (other != null && (command == "enter" || command == "exit"))
    {
        string message = command == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D";
        // Each side gets the other's collider, as in a real touch.
        player.SendMessage(message, other.GetComponent<Collider2D>());
        other.SendMessage(message, player.GetComponent<Collider2D>());
    }
    else if (other != null && command == "hit")
    {
        player.SendMessage("OnCollisionEnter2D", new Collision2D { transform = other.transform });
        other.SendMessage("OnCollisionEnter2D", new Collision2D { transform = player.transform });
    }
    else if (other != null && command == "click" && words.Length > 2)
    {
        other.SendMessage(words[2]);
    }
    else
    {
        Console.WriteLine("unknown command or name: " + string.Join(' ', words));
    }
}

static List<string> State()
{
    List<string> lines = new List<string>();
    foreach (GameObject gameObject in SceneManager.objects)
    {
        string name = gameObject.name;
        lines.Add(name + (gameObject.activeSelf ? " shown" : " hidden"));
        if (gameObject.GetComponent<SpriteRenderer>() is SpriteRenderer renderer)
        {
            lines.Add(name + " sprite " + renderer.sprite.name + (renderer.enabled ? "" : " (not drawn)"));
        }
        if (gameObject.GetComponent<Slider>() is Slider slider)
        {
            lines.Add(name + " value " + slider.value);
        }
        if (name == "Player" || name == "Main Camera")
        {
            // Positions print rounded to two decimals, so moves too small to change that text show
            // nothing.
            lines.Add(name + " at " + (Vector2)gameObject.transform.position);
        }
    }
    return lines;
}
