// The build's scenes, made in code as loading a Unity scene would make them: 0 is the menu, 1 to 16
// the levels "1- 0" … "2- 7", all of one layout. Plain boxes; a clip is just its name.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Layer index given to every Solid. The player gets the mask 1 &lt;&lt; 8 = 256 as layerSuelo,
    /// so its overlap checks find only boxes on this layer, not triggers or the player itself.
    /// </summary>
    const int Suelo = 8;

    /// <summary>
    /// Scene 0 is the menu, and build indexes 1 to 16 follow in order. Index i is named "(i-1)/8+1-
    /// (i-1)%8", so 1 gives "1- 0", 8 gives "1- 7" and 9 gives "2- 0".
    /// </summary>
    public static void Register()
    {
        Host.AddScene("Menu", Menu);
        for (int i = 1; i <= 16; i++)
        {
            // A for loop keeps one i for all its passes. This copy gives each lambda its own
            // value; capturing i directly would build every level as Level(17).
            int index = i;
            Host.AddScene($"{(i - 1) / 8 + 1}- {(i - 1) % 8}", () => Level(index));
        }
    }

    /// <summary>
    /// The parent is set before the position, so x and y are world coordinates, turned into a local
    /// offset through the parent's position and scale.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        var o = new GameObject(name);
        if (parent) o.transform.parent = parent.transform;
        o.transform.position = new Vector3(x, y);
        return o;
    }

    static GameObject Hidden(string name, GameObject parent = null)
    {
        var o = Make(name, parent: parent);
        o.SetActive(false);
        return o;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Listeners are added in the order given, so with several calls the earlier one runs first.
    /// </summary>
    static Button Button(string name, GameObject parent, params Action[] onClick)
    {
        var button = Make(name, parent: parent).AddComponent<Button>();
        foreach (var call in onClick) button.onClick.AddListener(call);
        return button;
    }

    static Image[] Stars(string name, GameObject parent, float fill) => Enumerable.Range(1, 3).Select(i =>
    {
        var star = Make($"{name} {i}", parent: parent).AddComponent<Image>();
        star.fillAmount = fill;
        return star;
    }).ToArray();

    /// <summary>
    /// A box of width by height centred on (x, y), whose collider is either solid or a trigger.
    /// </summary>
    static GameObject Box(string name, float x, float y, float width, float height, bool trigger, string tag = "Untagged")
    {
        var o = Make(name, x, y);
        o.tag = tag;
        var box = o.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return o;
    }

    static GameObject Solid(string name, float x, float y, float width, float height)
    {
        var o = Box(name, x, y, width, height, false);
        o.layer = Suelo;
        return o;
    }

    /// <summary>
    /// The AudioSource is added before T, so it is already on the object when AddComponent runs T's
    /// Awake. Fields given afterwards with Set are in place only by Start.
    /// </summary>
    static T Trigger<T>(string name, float x, float y) where T : MonoBehaviour, new()
    {
        var o = Box(name, x, y, 1, 1, true);
        o.AddComponent<AudioSource>();
        return o.AddComponent<T>();
    }

    static void Menu()
    {
        Make("SceneDetector").AddComponent<SceneDetector>();
        var sound = Make("SoundManager").AddComponent<SoundManager>();
        sound.audioMusic = sound.gameObject.AddComponent<AudioSource>();
        sound.clipMusicMainTheme = Clip("main theme");
        sound.soundClipBoing = Clip("boing");

        var canvas = Make("Canvas");
        // Both panels start hidden, as children of the canvas.
        var boton = canvas.AddComponent<BotonControler>()
            .Set("Panel", Hidden("Panel Creditos", canvas)).Set("PanelControles", Hidden("Panel Controles", canvas));
        var activador = canvas.AddComponent<ActivadorBotones>();
        Button("Jugar", canvas, () => boton.LoadSceneWithDelay(1));
        // Range(2, 15) gives levels 2 to 16, and each lambda captures its own i from Select. The
        // Jugar button above opens level 1.
        activador.Set("Boton", Enumerable.Range(2, 15).Select(i => Button("Nivel " + i, canvas, () => boton.LoadSceneWithDelay(i)).gameObject).ToArray());
        Button("Creditos", canvas, boton.PanelCreditos);
        Button("Controles", canvas, boton.ShowControles);
        Button("Reiniciar", canvas, boton.ResetScore, activador.ResetUILevels);
        Button("Salir", canvas, boton.Quit);

        var seleccion = canvas.AddComponent<MenuSelectionControler>();
        // i from 0 to 15 fills the fields Estrellas1_0 to Estrellas2_7, one set of three empty
        // stars per level.
        for (int i = 0; i < 16; i++)
            seleccion.Set($"Estrellas{i / 8 + 1}_{i % 8}", Stars($"Estrella {i / 8 + 1}- {i % 8}", canvas, 0));
        seleccion.Set("muertesTexto", Make("Muertes", parent: canvas).AddComponent<TextMeshProUGUI>());

        var sample = canvas.AddComponent<DropdownSample>()
            .Set("text", Make("Seleccion", parent: canvas).AddComponent<TextMeshProUGUI>())
            .Set("dropdownWithoutPlaceholder", Make("Dropdown", parent: canvas).AddComponent<TMP_Dropdown>());
        var placeholder = Make("Dropdown placeholder", parent: canvas).AddComponent<TMP_Dropdown>();
        placeholder.value = -1;
        sample.Set("dropdownWithPlaceholder", placeholder);
        Button("Mostrar", canvas, sample.OnButtonClick);
    }

    // The player starts at x 0 on the ground (top at y 0), spikes 5 behind; ahead lie the sign (3),
    // stars (6, 9 up high, on the wall), the switch (17) and its door (19), the wall to climb (24 to
    // 26, 6 high), the teleport (36) past the hazards (40) to 44, the moving platform overhead (45
    // to 49), the chest button (53) and the hidden goal (57).
    static void Level(int index)
    {
        // Centred at 30 and 80 wide, the ground runs from x -10 to 70.
        Solid("Suelo", 30, -0.5f, 80, 1);
        // The door fills x 18.5 to 19.5 from the ground up to y 4, blocking the way forward. The
        // switch is handed it as its puerta field.
        var puerta = Solid("Puerta", 19, 2, 1, 4);
        Solid("Muro", 25, 3, 2, 6);

        var gm = Make("GameManager");
        var canvas = Make("Canvas");
        GameObject win = Hidden("Panel Win", canvas), lose = Hidden("Panel Lose", canvas);
        var boton = gm.AddComponent<BotonControler>();
        // Each level leads to the next one; after the last, 16, Siguiente goes back to the menu.
        Button("Siguiente", win, () => boton.LoadSceneWithDelay(index < 16 ? index + 1 : 0));
        Button("Menu", win, () => boton.LoadSceneWithDelay(0));
        // Both panels have a button named Reintentar. Click takes the first live one, and only the
        // children of the panel that is shown are live.
        Button("Reintentar", win, boton.RetryGame);
        Button("Reintentar", lose, boton.RetryGame);
        var manager = gm.AddComponent<GameManager>().Set("PanelWin", win).Set("PanelLose", lose)
            .Set("PanelPause", Hidden("Panel Pause", canvas)).Set("audioEfects", gm.AddComponent<AudioSource>()).Set("clipLose", Clip("lose"));
        Image[] hud = Stars("Estrella HUD", canvas, 0), won = Stars("Estrella Win", win, 0);
        for (int i = 0; i < 3; i++)
            manager.Set($"estrella{i + 1}", hud[i]).Set($"estrellaUI{i + 1}", won[i]);

        // A 1 by 1 box from y 0 to 1, resting on the top of the ground.
        var player = Box("Player", 0, 0.5f, 1, 1, false, "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        var data = ScriptableObject.CreateInstance<DataPlayer>();
        data.velocidadMovimiento = 300;
        data.fuerzaSalto = 400;
        data.fuerzaSaltoParedX = 6;
        data.fuerzaSaltoParedY = 8;
        data.tiempoSaltoPared = 0.2f;
        // The ground checker sits at the player's feet (world 0, 0) and the wall checker at its
        // right edge (0.5, 0.5). Both are children, so they move with the player. The particle
        // prefab sits under the inactive Prefabs object, so it is not live in the scene.
        player.AddComponent<PlayerMovement>().Set("playerData", data).Set("suavizadoDeMovimiento", 0.05f)
            .Set("layerSuelo", new LayerMask { value = 1 << Suelo })
            .Set("controladorSuelo", Make("ControladorSuelo", 0, 0, player).transform).Set("dimensionesCaja", new Vector3(0.8f, 0.2f))
            .Set("controladorParedDrch", Make("ControladorPared", 0.5f, 0.5f, player).transform).Set("dimensionesCajaPared", new Vector3(0.2f, 0.8f))
            .Set("velocidadDeslizar", 2f).Set("gameManager", gm).Set("particleSystemPrefab", Make("Particulas", parent: Hidden("Prefabs")))
            .Set("audioPlayerWalk", player.AddComponent<AudioSource>()).Set("audioEfects", player.AddComponent<AudioSource>())
            .Set("clipRun", Clip("run")).Set("clipDeath", Clip("death")).Set("clipWin", Clip("win"))
            .Set("clipJump", Clip("jump")).Set("clipEstrella", Clip("star"));

        Box("Pinchos", -5, 0.5f, 1, 1, true, "DamageObstacle");
        var cartel = Box("Cartel", 3, 1, 1, 2, true);
        var texto = Make("Texto", 3, 2.5f, cartel);
        texto.SetActive(false);
        texto.AddComponent<TextMeshProUGUI>().text = "Espacio: saltar";
        cartel.AddComponent<CartelInfoControler>().Set("texto", texto);
        Make("Admiracion", 3, 3).AddComponent<Admiracion>();
        Box("Estrella", 6, 0.5f, 1, 1, true, "ScoreItem");
        Box("Estrella", 9, 3, 1, 1, true, "ScoreItem");
        // This star rests on top of the wall, whose top is at y 6.
        Box("Estrella", 25, 6.5f, 1, 1, true, "ScoreItem");
        Trigger<ActivadorControler>("Interruptor", 17, 0.5f).Set("puerta", puerta).Set("clipActivador", Clip("switch"));
        var teletrans = Trigger<PuntoTeletrans>("Teletransporte", 36, 0.5f);
        // The destination is a plain marker 8 to the right of the teleport, past both hazards at
        // 40.
        teletrans.puntoDeTeletransporte = Make("Destino", 44, 0.5f).transform;
        teletrans.clipTp = Clip("teleport");
        Box("PuntoHacha", 40, 3, 1, 1, true, "DamageObstacle").AddComponent<ObstacleControler>();
        Box("Sierra", 40, 0.5f, 1, 1, true, "DamageObstacle").AddComponent<ObstacleControler>();
        // A solid platform 3 wide and 0.5 thick at y 2.5. PuntoA and PuntoB are its two end
        // points, at x 45 and 49.
        var plataforma = Solid("Plataforma", 45, 2.5f, 3, 0.5f).AddComponent<PlataformaMovimiento>();
        plataforma.pointA = Make("PuntoA", 45, 2.5f).transform;
        plataforma.pointB = Make("PuntoB", 49, 2.5f).transform;
        // The goal starts inactive, so it has no live collider and cannot be touched while hidden.
        // The chest button holds it as its Win field.
        var meta = Box("Meta", 57, 0.5f, 1, 1, true, "Win");
        meta.SetActive(false);
        Trigger<BotonActivadorCofre>("BotonCofre", 53, 0.5f).Set("Win", meta).Set("ActivadorClip", Clip("chest"));
    }
}
