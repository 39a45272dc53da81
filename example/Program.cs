// The host's part, which the engine does on a phone: builds the scene as the game's scene holds
// it, runs one frame, then follows the commands read from standard input, one a line (see
// README.md).
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scene.Build();
        PlayerLoop.RunFrame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string why = words.Length == 0 || words[0].StartsWith("#") ? null : Follow(words);
            if (why != null)
            {
                Console.WriteLine(why);
            }
        }
    }

    // Gives why a command can't be followed, or null once it is.
    static string Follow(string[] words)
    {
        float x = 0, y = 0;
        if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out float seconds))
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++)
            {
                PlayerLoop.RunFrame();
            }
            return null;
        }
        if (!(words.Length == 2 && words[0] is "show" or "click" or "press" or "release")
            && !(words.Length == 4 && words[0] == "drag" && float.TryParse(words[2], out x) && float.TryParse(words[3], out y)))
        {
            return "cannot follow: " + string.Join(" ", words);
        }
        GameObject target = GameObject.Find(words[1]);
        if (target == null)
        {
            return words[1] + ": no active object of that name";
        }
        if (words[0] == "show")
        {
            Show(target, "");
            return null;
        }
        // As NGUI's raycasts, touches reach only an enabled collider.
        BoxCollider collider = target.GetComponent<BoxCollider>();
        if (collider == null || !collider.enabled)
        {
            return words[1] + ": cannot be touched";
        }
        if (words[0] == "click")
        {
            UIEventTrigger trigger = target.GetComponent<UIEventTrigger>();
            EventDelegate.Execute(trigger == null ? null : trigger.onClick);
        }
        else if (words[0] == "drag")
        {
            UIDragObject drag = target.GetComponent<UIDragObject>();
            if (drag == null || !drag.enabled)
            {
                return words[1] + ": cannot be dragged";
            }
            target.transform.localPosition = new Vector3(x, y, 0);
        }
        else
        {
            target.SendMessage("OnPress", words[0] == "press");
        }
        // A touch is taken within a frame, so what it starts runs before the next touch.
        PlayerLoop.RunFrame();
        return null;
    }

    static void Show(GameObject go, string indent)
    {
        string line = indent + go.name + " pos=" + go.transform.localPosition;
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is UIWidget w)
            {
                line += $" colour=({w.color.r:0.##},{w.color.g:0.##},{w.color.b:0.##}) alpha={w.alpha:0.##}";
            }
            if (c is UIBasicSprite s)
            {
                line += $" fill={s.fillAmount:0.##}" + (s.flip == UIBasicSprite.Flip.Nothing ? "" : " flip=" + s.flip);
            }
            if (c is UITexture t && t.mainTexture)
            {
                line += " texture=" + t.mainTexture.name;
            }
            if (c is UI2DSprite d && d.sprite2D)
            {
                line += " sprite=" + d.sprite2D.name;
            }
            if (c is UIProgressBar bar)
            {
                line += $" value={bar.value:0.##}";
            }
            if (c is UITweener tween)
            {
                line += " " + tween.GetType().Name + (tween.enabled ? "=running" : "=still");
            }
        }
        Console.WriteLine(line);
        foreach (Transform child in go.transform)
        {
            if (child.gameObject.activeSelf)
            {
                Show(child.gameObject, indent + "  ");
            }
        }
    }
}

/// <summary>
/// The scene as the game's scene holds it. Placeholder art and clips are named after their field.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        GameObject manager = Make("GameManager", null, false);
        manager.tag = "GameManager";
        manager.AddComponent<GameManager>();
        manager.AddComponent<AlriVanAdsManager>();

        GameObject sound = Make("SoundManager", null, false);
        sound.AddComponent<AudioSource>();
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        soundManager.isMultipleSounds = true;
        foreach (FieldInfo field in typeof(SoundManager).GetFields())
        {
            if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(soundManager, new AudioClip { name = field.Name });
            }
        }
        soundManager.inGameLoopAudioSource = Make("InGameLoop", sound).AddComponent<AudioSource>();

        GameObject shine = Make("ShineParticles", null, false);
        shine.AddComponent<ParticleEmitter>();
        shine.AddComponent<AudioSource>().clip = new AudioClip { name = "shineSound" };
        shine.AddComponent<EmitShineParticles>();

        GameObject ui = Make("UIRoot", null, false);
        ui.AddComponent<GameNavigationController>().panelPrefabs = new[] { MainMenu(ui), SlimeMaking(ui), MouldMaking(ui), PlayingScreen(ui) };

        foreach (GameObject root in new[] { manager, sound, shine, ui })
        {
            root.SetActive(true);
        }
    }

    static GameObject MainMenu(GameObject ui)
    {
        GameObject panel = Make("MainMenu", ui, false);
        MainMenuPanel menu = panel.AddComponent<MainMenuPanel>();
        Button("Play", panel, menu, "OnClickPlay");
        Button("PrivacyPolicy", panel, menu, "OnClickPrivacyPolicy");
        Button("FeedBack", panel, menu, "OnClickFeedBack");
        Button("MoreGames", panel, menu, "OnClickMoreGames");
        Sound(panel, menu, out menu.musicOn, out menu.musicOff);
        return panel;
    }

    static GameObject SlimeMaking(GameObject ui)
    {
        GameObject panel = Make("SlimeMaking", ui, false);
        SlimeMakingPanel making = panel.AddComponent<SlimeMakingPanel>();
        making.bowlObject = Make("Bowl", panel);
        UITexture powder = Texture("PowderInBowl", making.bowlObject, 0);
        UITexture water = Texture("WaterInBowl", making.bowlObject, 0);
        UITexture colour = Texture("ColourInBowl", making.bowlObject, 0);
        making.mixture = Make("Mixture", panel, false).AddComponent<UI2DSprite>();
        GameObject animation = Make("MixtureAnimation", panel, false);
        making.mixtureAnimation = animation.AddComponent<UI2DSprite>();
        UI2DSpriteAnimation mixing = animation.AddComponent<UI2DSpriteAnimation>();
        mixing.frames = Art<Sprite>("frames", 3);
        mixing.enabled = false;

        GameObject glueBox = Touchable("GlueBox", panel, false);
        GlueBox glue = glueBox.AddComponent<GlueBox>();
        glue.smObj = making;
        glue.glueBoxGesture = Make("GlueBoxGesture", glueBox, false);
        glue.glueRotation = Tween<TweenRotation>(glueBox, Vector3.zero, new Vector3(0, 0, 60));
        glue.glueDrop = Make("GlueDrop", glueBox);
        glue.glueDrop.transform.localScale = Vector3.zero;
        Tween<TweenScale>(glue.glueDrop, Vector3.zero, new Vector3(1, 1, 1));
        Tween<TweenPosition>(glue.glueDrop, Vector3.zero, new Vector3(-150, -100, 0));
        EnterNearBowl(glueBox, glue);

        GameObject spoonObject = Touchable("Spoon", panel, false);
        spoonObject.transform.localPosition = new Vector3(150, 0, 0);
        spoonObject.AddComponent<UITexture>();
        spoonObject.AddComponent<UIDragObject>();
        Spoon spoon = spoonObject.AddComponent<Spoon>();
        spoon.spoonGesture = Make("SpoonGesture", spoonObject);
        spoon.objectsToMix = new[] { powder, water, colour, glue.glueDrop.AddComponent<UITexture>() };
        spoon.mixture = making.mixture;
        spoon.mixtureAnimation = mixing;
        spoon.smObj = making;

        making.gameFlowItems = new[] { Pourer("Powder", panel, making, powder, true), Pourer("WaterBottle", panel, making, water, false), glueBox, Pourer("Colour", panel, making, colour, false), spoonObject };
        making.nextButton = Button("NextButton", panel, making, "NextButtonPressed", false);
        Sound(panel, making, out making.musicOn, out making.musicOff);
        return panel;
    }

    static GameObject Pourer(string name, GameObject panel, SlimeMakingPanel making, UITexture fill, bool active)
    {
        GameObject item = Touchable(name, panel, active);
        PowderBowl bowl = item.AddComponent<PowderBowl>();
        bowl.smObj = making;
        bowl.powderInBowl = fill;
        bowl.bowlGesture = Make(name + "Gesture", item, false);
        bowl.bowlRotation = Tween<TweenRotation>(item, Vector3.zero, new Vector3(0, 0, 60));
        if (name == "WaterBottle")
        {
            bowl.waterParticles = Make("WaterParticles", item, false);
        }
        else
        {
            bowl.powderParticle = Make(name + "Particles", item).AddComponent<EllipsoidParticleEmitter>();
        }
        EnterNearBowl(item, bowl);
        return item;
    }

    // The item slides in beside the bowl, then shows its gesture hint.
    static void EnterNearBowl(GameObject item, MonoBehaviour target)
    {
        TweenPosition enter = Tween<TweenPosition>(item, new Vector3(400, 0, 0), new Vector3(150, 0, 0));
        enter.onFinished.Add(new EventDelegate(target, "NearBowl"));
        enter.enabled = true;
    }

    static GameObject MouldMaking(GameObject ui)
    {
        GameObject panel = Make("MouldMaking", ui, false);
        MouldMakingPanel mould = panel.AddComponent<MouldMakingPanel>();
        mould.shapeScroll = Make("ShapeScroll", panel);
        for (int i = 0; i < 10; i++)
        {
            Button(i.ToString(), mould.shapeScroll, mould, "slimeShapePressed");
        }
        GameObject frame = Make("ShapeFrame", panel, false);
        mould.shapeFrame = frame.AddComponent<UITexture>();
        mould.shapeSlime = Texture("ShapeSlime", frame, 0);
        mould.slimeInBowl = Texture("SlimeInBowl", panel, 1);
        mould.pouringSlime = Texture("PouringSlime", panel, 1, false);

        mould.bowlObj = Touchable("SlimeBowl", panel, false);
        SlimeBowl bowl = mould.bowlObj.AddComponent<SlimeBowl>();
        bowl.pouringTex = mould.pouringSlime;
        bowl.pouringTextures = Art<Texture>("pouringTextures", 2);
        bowl.selectedShapeSlime = mould.shapeSlime;
        bowl.bowlGesture = Make("BowlGesture", mould.bowlObj);
        bowl.mmObj = mould;

        mould.machineTop = Button("MachineTop", panel, mould, "TopPressed", false);
        mould.machineTop.transform.localPosition = new Vector3(0, 400, 0);
        Tween<TweenPosition>(mould.machineTop, Vector3.zero, Vector3.zero);
        mould.topRotTween = Tween<TweenRotation>(mould.machineTop, Vector3.zero, new Vector3(0, 0, 10));
        mould.topGesture = Make("TopGesture", mould.machineTop);
        mould.progressBar = Make("ProgressBar", panel, false).AddComponent<UIProgressBar>();
        mould.nextButton = Button("NextButton", panel, mould, "NextButtonPressed", false);
        Sound(panel, mould, out mould.musicOn, out mould.musicOff);
        mould.selectedShapeFramesTex = Art<Texture>("selectedShapeFramesTex", 10);
        mould.selectedShapeSlimeTex = Art<Texture>("selectedShapeSlimeTex", 10);
        return panel;
    }

    static GameObject PlayingScreen(GameObject ui)
    {
        GameObject panel = Make("PlayingScreen", ui, false);
        SlimePlaying playing = panel.AddComponent<SlimePlaying>();
        playing.slime = new UITexture[9];
        for (int i = 0; i < 9; i++)
        {
            GameObject slime = Touchable("Slime" + i, panel, i == 0);
            playing.slime[i] = slime.AddComponent<UITexture>();
            SlimeReady ready = slime.AddComponent<SlimeReady>();
            ready.posTween = Tween<TweenPosition>(slime, Vector3.zero, new Vector3(0, 20, 0));
            ready.rotTween = Tween<TweenRotation>(slime, Vector3.zero, new Vector3(0, 0, 10));
            ready.scaleTween = Tween<TweenScale>(slime, new Vector3(1, 1, 1), new Vector3(1.2f, 1.2f, 1));
            ready.smallSlimes = new GameObject[0];
        }
        playing.slime[0].gameObject.tag = "MainSlime";
        SlimeReady main = playing.slime[0].GetComponent<SlimeReady>();
        main.smallSlimes = new GameObject[4];
        playing.minislimes = new UITexture[4];
        for (int i = 0; i < 4; i++)
        {
            main.smallSlimes[i] = Make("MiniSlime" + i, panel, false);
            playing.minislimes[i] = main.smallSlimes[i].AddComponent<UITexture>();
            Vector3 away = new Vector3(i % 2 == 0 ? -200 : 200, i < 2 ? 150 : -150, 0);
            Tween<TweenPosition>(main.smallSlimes[i], Vector3.zero, away).onFinished.Add(new EventDelegate(main, "DeactivateAfterTween", main.smallSlimes[i]));
        }

        playing.scrollBG = Make("ScrollBG", panel);
        playing.slimeScrollView = Make("SlimeScrollView", panel);
        playing.scrollItems = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            playing.scrollItems[i] = Button(i.ToString(), playing.slimeScrollView, playing, "slimeShapePressed");
            playing.scrollItems[i].AddComponent<UITexture>();
        }
        playing.slimeTextures = Art<Texture>("slimeTextures", 10);

        playing.finalObject = Make("FinalObject", panel, false);
        Button("Home", playing.finalObject, playing, "HomeButtonPressed");
        Button("PlayAgain", playing.finalObject, playing, "PlayAgainPressed");
        GameObject camera = Touchable("Camera", playing.finalObject, true);
        OnClick(camera, camera.AddComponent<CaptureScreenShot>(), "CameraBtnClick");
        playing.nextButton = Button("NextButton", panel, playing, "NextButtonPressed", false);
        Sound(panel, playing, out playing.musicOn, out playing.musicOff);
        return panel;
    }

    static void Sound(GameObject panel, BasePanel target, out GameObject musicOn, out GameObject musicOff)
    {
        Button("Sound", panel, target, "OnClickSound");
        musicOn = Make("MusicOn", panel);
        musicOff = Make("MusicOff", panel, false);
    }

    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.SetActive(active);
        return go;
    }

    static GameObject Touchable(string name, GameObject parent, bool active)
    {
        GameObject go = Make(name, parent, active);
        go.AddComponent<BoxCollider>();
        return go;
    }

    static GameObject Button(string name, GameObject parent, MonoBehaviour target, string method, bool active = true)
    {
        GameObject go = Touchable(name, parent, active);
        OnClick(go, target, method);
        return go;
    }

    // The click calls method on target, with the object itself where the method takes one.
    static void OnClick(GameObject go, MonoBehaviour target, string method)
    {
        go.AddComponent<UIEventTrigger>().onClick.Add(new EventDelegate(target, method, go));
    }

    static UITexture Texture(string name, GameObject parent, float fill, bool active = true)
    {
        UITexture texture = Make(name, parent, active).AddComponent<UITexture>();
        texture.fillAmount = fill;
        return texture;
    }

    static T Tween<T>(GameObject go, Vector3 from, Vector3 to) where T : UITweener
    {
        T tween = go.AddComponent<T>();
        tween.from = from;
        tween.to = to;
        tween.enabled = false;
        return tween;
    }

    static T[] Art<T>(string field, int count) where T : UnityEngine.Object, new()
    {
        T[] art = new T[count];
        for (int i = 0; i < count; i++)
        {
            art[i] = new T { name = field + i };
        }
        return art;
    }
}
