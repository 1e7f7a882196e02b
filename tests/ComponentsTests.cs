using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Sound, effects, athlete, dialog, log console, background and camera, promo link, inventory
// example and the small pieces.
public class ComponentsTests
{
    /// <summary>
    /// Builds an inactive object, adds T, lets wire fill its fields, and only then activates it, so
    /// start-up code that runs on activation (Awake and OnEnable in Unity) sees the wired values
    /// instead of defaults.
    /// </summary>
    static T Wired<T>(string name, Action<T> wire) where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        T component = go.AddComponent<T>();
        wire(component);
        go.SetActive(true);
        return component;
    }

    /// <summary>
    /// Makes a new object named name that carries T and parents it to parent, so order of calls
    /// fixes the child index that GetChild later reads.
    /// </summary>
    static T Child<T>(Component parent, string name) where T : Component
    {
        T component = new GameObject(name).AddComponent<T>();
        component.transform.parent = parent.transform;
        return component;
    }

    /// <summary>
    /// Clips named name plus index, all of one length; Clips("Sound", 28, 1) gives Sound0 to
    /// Sound27 at one second each, so a sound index maps straight to a clip name in the asserts.
    /// </summary>
    static AudioClip[] Clips(string name, int count, float length)
    {
        return Enumerable.Range(0, count).Select(i => AudioClip.Create(name + i, length)).ToArray();
    }

    /// <summary>
    /// A camera tagged MainCamera is made before the manager is wired. The manager gets two
    /// 60-second music clips, 28 one-second sound clips and a pool of the given size.
    /// </summary>
    static CSAudioManager Audio(int pool)
    {
        new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
        return Wired<CSAudioManager>("AudioManager", a =>
        {
            a.m_MusicList = Clips("Music", 2, 60);
            a.m_SoundList = Clips("Sound", 28, 1);
            a.m_SoundTotalCount = pool;
        });
    }

    /// <summary>
    /// Pool slots are read as the children of the pool object, in child order, so slot i is the
    /// i-th AudioSource the pool created.
    /// </summary>
    static AudioSource Slot(Component pool, int i)
    {
        return pool.transform.GetChild(i).GetComponent<AudioSource>();
    }

    /// <summary>
    /// Music sources are read from the AudioSource components on the object behind the static
    /// CSAudioManager.m_AudioManager, in component order.
    /// </summary>
    static AudioSource Music(int i)
    {
        return CSAudioManager.m_AudioManager.GetComponents<AudioSource>()[i];
    }

    /// <summary>
    /// Tolerance of 0.01 in world distance absorbs float error from rotations, splines and
    /// integration.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);
    }

    [Fact]
    public void Sound_OptionMutesAndUnmutesMusicAndButtonClicks()
    {
        Fresh.Reset();
        // Clicks are read back as Sound21, the clip that CLICK_BUTTON also plays in the CloseSound
        // test.
        CSAudioManager audio = Audio(20);
        SoundOption option = Fresh.Make<SoundOption>("SoundButton");
        option.TurnOff = Child<Transform>(option, "SoundOff").gameObject;
        option.TurnOff.SetActive(false);
        CSButtonSound click = option.gameObject.AddComponent<CSButtonSound>();
        CSAudioManager.PlayMusic(0, false);

        // The first click lands in slot 0 at the 0.8 volume. The toggle then mutes, so the second
        // click still takes slot 1 but at volume 0, and music drops to 0.
        click.ButtonSound();
        option.ControlSound();
        click.ButtonSound();
        Fresh.Frames(0.1f);
        Assert.True(option.TurnOff.activeSelf);
        Assert.Equal(0f, Music(0).volume);
        Assert.Equal(new[] { "Sound21", "Sound21" }, new[] { Slot(audio, 0).clip.name, Slot(audio, 1).clip.name });
        Assert.Equal(new[] { 0.8f, 0f }, new[] { Slot(audio, 0).volume, Slot(audio, 1).volume });

        // Toggling back is expected to hide TurnOff, resume music at 0.8 and play the next click
        // audibly in slot 2.
        option.ControlSound();
        click.ButtonSound();
        Assert.False(option.TurnOff.activeSelf);
        Assert.True(Music(0).isPlaying);
        Assert.Equal(0.8f, Music(0).volume);
        Assert.Equal(0.8f, Slot(audio, 2).volume);
        Assert.True(Slot(audio, 2).isPlaying);

        // Only the sound volume governs clicks. Music set to 0 leaves the slot 3 click at 0.5.
        audio.m_MusicVolume = 0f;
        audio.m_SoundVolume = 0.5f;
        click.ButtonSound();
        Assert.Equal(0.5f, Slot(audio, 3).volume);
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void Music_CrossFadesBetweenItsSources_DucksOnlyTheTrackPlaying_AndStaysOffWhileDisabled()
    {
        Fresh.Reset();
        Audio(20);
        // With fades, music volume is 0.3 and a fade takes one second. After 0.5 s of the switch,
        // the new track, moved onto source 0, has risen to 0.15 while the old one, now on source
        // 1, has fallen to 0.15; by 1.1 s source 0 is at 0.3 and source 1 has stopped.
        CSAudioManager.PlayMusic(0, true);
        Fresh.Frames(1.1f);
        CSAudioManager.PlayMusic(1, true);
        Fresh.Frames(0.5f);
        Assert.Equal(new[] { "Music1", "Music0" }, new[] { Music(0).clip.name, Music(1).clip.name });
        Assert.Equal(0.15f, Music(0).volume, 2);
        Assert.Equal(0.15f, Music(1).volume, 2);
        Fresh.Frames(0.6f);
        Assert.Equal(0.3f, Music(0).volume);
        Assert.False(Music(1).isPlaying);

        // A one-second fade from 0.3 to 0.2 is expected to sit near the midpoint 0.25 at 0.5 s,
        // inside 0.21 to 0.29, and reach 0.2 after 1.1 s. It touches only the playing source 0,
        // and source 1 stays stopped.
        CSAudioManager.SetMusicVolume(0.2f, true, 1f);
        Fresh.Frames(0.5f);
        Assert.InRange(Music(0).volume, 0.21f, 0.29f);
        Fresh.Frames(0.6f);
        Assert.Equal(0.2f, Music(0).volume, 3);
        Assert.True(Music(0).isPlaying);
        Assert.False(Music(1).isPlaying);
        // Without the fade flag the new volume applies at once.
        CSAudioManager.SetMusicVolume(0.5f);
        Assert.Equal(0.5f, Music(0).volume);

        // While music is disabled, a play request is expected to start nothing and leave the
        // Music1 clip loaded on source 0.
        CSAudioManager.EnableMusic(false);
        CSAudioManager.PlayMusic(0, false);
        Assert.False(CSAudioManager.IsMusic);
        Assert.False(Music(0).isPlaying);
        Assert.Equal("Music1", Music(0).clip.name);
        CSAudioManager.EnableMusic(true);
        // Index 2 is past the two clips; after re-enabling, source 0 is still expected to be
        // playing.
        CSAudioManager.PlayMusic(2, false);
        Assert.True(Music(0).isPlaying);
        CSAudioManager.PlayMusic(0, false);
        Assert.Equal("Music0", Music(0).clip.name);
        Assert.True(Music(0).isPlaying);

        CSAudioManager.PlayMusic(1, true);
        Fresh.Frames(1.1f);
        Assert.Equal(0.5f, Music(1).volume);
        // A plain play of the same track during a cross-fade is expected to settle with Music0 on
        // source 1 at the full 0.5 and source 0 stopped.
        CSAudioManager.PlayMusic(0, true);
        Fresh.Frames(0.5f);
        CSAudioManager.PlayMusic(0, false);
        Fresh.Frames(0.6f);
        Assert.Equal("Music0", Music(1).clip.name);
        Assert.True(Music(1).isPlaying);
        Assert.False(Music(0).isPlaying);
        Assert.Equal(0.5f, Music(1).volume);
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void EffectPool_TakesTheFirstFreeSlot_FreesItAfterTheClip_FallsBackToSlotZero()
    {
        Fresh.Reset();
        // Playing before any manager exists is expected to log no error.
        CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.WHISTLE);
        CSAudioManager audio = Audio(3);
        // Timeline for the three-slot pool: HAMMER_THROW takes slot 0 at 0 s and CUTE_JUMP takes
        // slot 1 at 0.5 s with volume 0.5. At 1.1 s only slot 0's one-second clip has ended, so
        // the next play reuses slot 0.
        CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.HAMMER_THROW);
        Fresh.Frames(0.5f);
        CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CUTE_JUMP, 0.5f);
        Fresh.Frames(0.6f);
        Assert.False(Slot(audio, 0).isPlaying);
        // Slot 0 gets Sound2 at the given position, WHISTLE (Sound7) fills free slot 2, and index
        // 28, past the 28 clips, is expected to change no slot.
        CSAudioManager.PlaySound(2, new Vector3(1, 2, 3));
        CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.WHISTLE);
        CSAudioManager.PlaySound(28);
        Assert.Equal(new[] { "Sound2", "Sound8", "Sound7" }, Enumerable.Range(0, 3).Select(i => Slot(audio, i).clip.name));
        Assert.Equal(new Vector3(1, 2, 3), Slot(audio, 0).transform.position);
        Assert.Equal(0.5f, Slot(audio, 1).volume);

        // With every slot busy, CoinSound (Sound27) is expected to take over slot 0, while slots 1
        // and 2 keep their clips.
        CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CoinSound);
        Assert.Equal(new[] { "Sound27", "Sound8", "Sound7" }, Enumerable.Range(0, 3).Select(i => Slot(audio, i).clip.name));
        Assert.True(Enumerable.Range(0, 3).All(i => Slot(audio, i).isPlaying));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void CloseSoundStopsThatSound_EnableSoundOffSilencesAndDropsEffects()
    {
        Fresh.Reset();
        CSAudioManager audio = Audio(3);
        CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.VOICE_FAIL1_AHHAAA);
        CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CROWED_CHEER);
        // CloseSound is expected to stop only the slot playing that sound, which frees slot 0 for
        // WHISTLE while CROWED_CHEER keeps slot 1.
        CSAudioManager.CloseSound(CSAudioManager.AUDIO_INDEX.VOICE_FAIL1_AHHAAA);
        Assert.False(Slot(audio, 0).isPlaying);
        Assert.True(Slot(audio, 1).isPlaying);
        CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.WHISTLE);
        Assert.Equal("Sound7", Slot(audio, 0).clip.name);

        // Disabling sound is expected to stop every slot and to drop the click, so slot 2 never
        // receives a clip. Re-enabling restarts nothing, and the next click takes the free slot 0.
        CSAudioManager.EnableSound(false);
        CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON);
        Assert.False(CSAudioManager.IsSound);
        Assert.False(Slot(audio, 0).isPlaying || Slot(audio, 1).isPlaying);
        Assert.Null(Slot(audio, 2).clip);
        CSAudioManager.EnableSound(true);
        Assert.False(Slot(audio, 0).isPlaying);
        CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON);
        Assert.Equal("Sound21", Slot(audio, 0).clip.name);
        Assert.True(Slot(audio, 0).isPlaying);
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void AthleteVoices_PlayTheirLinesFromTheVoicePool()
    {
        Fresh.Reset();
        new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
        // Ten one-second voice clips, Voice0 to Voice9.
        CSAudioManagerVoices voices = Wired<CSAudioManagerVoices>("Voices", v => v.m_SoundList = Clips("Voice", 10, 1));
        CSAthleteVoicePlay athlete = Fresh.Make<CSAthleteVoicePlay>("Athlete");
        athlete.Ikimasu();
        athlete.StartRotate();
        athlete.Rotate();
        athlete.SuccessNormal();
        athlete.SuccessHiScore();
        athlete.ResultFail();
        athlete.ThrowFail();

        // The seven calls fill voice slots 0 to 6 in call order. Some lines are fixed clips, and
        // others pick one of two neighbouring clips, so those slots are checked against both.
        string[] lines = Enumerable.Range(0, 7).Select(i => Slot(voices, i).clip.name).ToArray();
        Assert.Equal("Voice0", lines[0]);
        Assert.Equal("Voice1", lines[1]);
        Assert.Contains(lines[2], new[] { "Voice1", "Voice2" });
        Assert.Contains(lines[3], new[] { "Voice3", "Voice4" });
        Assert.Contains(lines[4], new[] { "Voice5", "Voice6" });
        Assert.Contains(lines[5], new[] { "Voice7", "Voice8" });
        Assert.Equal("Voice9", lines[6]);
        Assert.True(Enumerable.Range(0, 7).All(i => Slot(voices, i).isPlaying));
        // After 1.1 s every one-second line has ended, so Ikimasu takes slot 0 again and slot 1
        // stays idle.
        Fresh.Frames(1.1f);
        athlete.Ikimasu();
        Assert.True(Slot(voices, 0).isPlaying);
        Assert.False(Slot(voices, 1).isPlaying);
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void HammerVoice_PlaysStopsAndLoopsOnItsOwnSource()
    {
        Fresh.Reset();
        CSHammerVoicePlay hammer = Wired<CSHammerVoicePlay>("Hammer", h => h.HammerSoundList = Clips("Hammer", 9, 2));
        // A second instance is expected to get no AudioSource; the static calls act on the first
        // instance's source.
        GameObject copy = Fresh.Make<CSHammerVoicePlay>("Hammer2").gameObject;
        CSHammerVoicePlay.PlaySound((int)CSHammerVoicePlay.HAMMER_SOUND.HAMMER_FLIGHT);
        Fresh.Frames(0.5f);
        AudioSource source = hammer.GetComponent<AudioSource>();
        Assert.Null(copy.GetComponent<AudioSource>());
        // HAMMER_FLIGHT plays the eighth clip, Hammer7, and CheckTime reports the 0.5 s elapsed.
        Assert.Equal("Hammer7", source.clip.name);
        Assert.True(CSHammerVoicePlay.CheckPlaying());
        Assert.Equal(0.5f, CSHammerVoicePlay.CheckTime(), 2);

        // With looping on, 2.5 s of total play is past the two-second clip yet the source is still
        // playing.
        CSHammerVoicePlay.SetLoop(true);
        Fresh.Frames(2f);
        Assert.True(CSHammerVoicePlay.CheckPlaying());
        CSHammerVoicePlay.StopSound();
        Assert.False(CSHammerVoicePlay.CheckPlaying());
        CSHammerVoicePlay.SetLoop(false);
        // Without looping, HAMMER_LANDING ends within 2.5 s. Turning looping on afterwards does
        // not restart it, and index 9, past the nine clips, plays nothing.
        CSHammerVoicePlay.PlaySound((int)CSHammerVoicePlay.HAMMER_SOUND.HAMMER_LANDING);
        Fresh.Frames(2.5f);
        CSHammerVoicePlay.SetLoop(true);
        Assert.False(CSHammerVoicePlay.CheckPlaying());
        CSHammerVoicePlay.PlaySound(9);
        Assert.False(CSHammerVoicePlay.CheckPlaying());
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void EffectManager_PlaysEffectsAndSpritesByIndexOnTheChosenCamerasLayer()
    {
        Fresh.Reset();
        // With no manager yet, PlayEffect is expected to return null rather than fail.
        Assert.Null(CSEffectManagerScript.PlayEffect(0));
        Camera camera3D = new GameObject("Camera3D") { tag = "Cam3D" }.AddComponent<Camera>();
        Camera camera2D = new GameObject("Camera2D") { tag = "Cam2D" }.AddComponent<Camera>();
        GameObject spark = Engine.NewAsset("Spark");
        new GameObject("Glow").transform.parent = spark.transform;
        GameObject sheet = Engine.NewAsset("Sheet");
        sheet.AddComponent<HTSpriteSheet>();
        Wired<CSEffectManagerScript>("EffectManager", m =>
        {
            m.m_3DCameraTagName = "Cam3D";
            m.m_2DCameraTagName = "Cam2D";
            m.m_SurikenEffect = new[] { spark };
            m.m_HTSpriteEffect = new[] { sheet };
            // Layer 8 marks 3D effects and layer 5 marks 2D effects, so the asserts can tell which
            // camera an instance was set up for.
            m.m_3DLayer = 8;
            m.m_2DLayer = 5;
        });
        Transform target = new GameObject("Target").transform;
        target.position = new Vector3(1, 2, 3);
        target.localScale = new Vector3(2, 2, 2);
        Fresh.Frames(0.1f);

        GameObject loose = CSEffectManagerScript.PlayEffect(0);
        GameObject held = CSEffectManagerScript.PlayEffect(0, target, CSEffectManagerScript.CAMERA_TYPE.CAMERA_2D);
        HTSpriteSheet sprite3D = CSEffectManagerScript.PlaySprite(0).GetComponent<HTSpriteSheet>();
        HTSpriteSheet sprite2D = CSEffectManagerScript.PlaySprite(0, target, CSEffectManagerScript.CAMERA_TYPE.CAMERA_2D).GetComponent<HTSpriteSheet>();

        // An effect with no target stays at the root on the 3D layer. One given a target becomes
        // its child at local origin with unit local scale, despite the target's scale of 2. Either
        // way the layer reaches the child Glow as well.
        Assert.Equal("Spark(Clone)", loose.name);
        Assert.Null(loose.transform.parent);
        Assert.Equal(new[] { 8, 8 }, new[] { loose.layer, loose.transform.GetChild(0).gameObject.layer });
        Assert.Same(target, held.transform.parent);
        Assert.Equal(Vector3.zero, held.transform.localPosition);
        Assert.Equal(Vector3.one, held.transform.localScale);
        Assert.Equal(new[] { 5, 5 }, new[] { held.layer, held.transform.GetChild(0).gameObject.layer });
        // 3D sprites face the 3D camera and always billboard, while 2D sprites never billboard,
        // take the 2D camera and parent to the target.
        Assert.Same(camera3D.transform, sprite3D.m_LookAtCamera);
        Assert.Equal(HTSpriteSheet.CameraFacingMode.Always, sprite3D.billboarding);
        Assert.Same(camera2D.transform, sprite2D.m_LookAtCamera);
        Assert.Equal(HTSpriteSheet.CameraFacingMode.Never, sprite2D.billboarding);
        Assert.Same(target, sprite2D.transform.parent);
        // Index 1 and index -1 fall outside the one-prefab arrays and are expected to give null.
        Assert.Null(CSEffectManagerScript.PlayEffect(1, target));
        Assert.Null(CSEffectManagerScript.PlaySprite(-1));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void AddEffect_PutsFourRewardEffectsAroundItAndRemovesThem()
    {
        Fresh.Reset();
        GameObject sparkle = Engine.NewAsset("Sparkle");
        CSAddEffect effects = Wired<CSAddEffect>("Reward", e => e.EffectObjs = new[] { sparkle });
        effects.transform.position = new Vector3(10, 0, 0);
        effects.CloneforReward();
        // The four clones are named Rewffect1 to Rewffect4. Their expected offsets from (10, 0, 0)
        // are (-0.3, 0, 0), (0.5, 0.3, 0), (0.5, 2, 0) and (-0.3, 1.8, 0).
        Transform[] added = Enumerable.Range(1, 4).Select(i => effects.transform.Find("Rewffect" + i)).ToArray();
        Assert.All(added, t => Assert.Equal("RewardEffect", t.tag));
        Near(new Vector3(9.7f, 0, 0), added[0].position);
        Near(new Vector3(10.5f, 0.3f, 0), added[1].position);
        Near(new Vector3(10.5f, 2, 0), added[2].position);
        Near(new Vector3(9.7f, 1.8f, 0), added[3].position);

        // A frame passes before each count because destruction is deferred to the frame's end; the
        // named call removes one clone, and the call without a name removes the other three.
        effects.DesEffect("Rewffect2");
        Fresh.Frames(0.1f);
        Assert.Equal(3, effects.transform.childCount);
        effects.DesEffect();
        Fresh.Frames(0.1f);
        Assert.Equal(0, effects.transform.childCount);
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void CfxLifetimes_EndWithTheParticlesOrTheChildren_EmissionRestartsAFrameLater()
    {
        Fresh.Reset();
        CFX_AutoDestructShuriken burst = Fresh.Make<CFX_AutoDestructShuriken>("Burst");
        burst.GetComponent<ParticleSystem>().Play();
        CFX_AutoDestructShuriken kept = Fresh.Make<CFX_AutoDestructShuriken>("Kept");
        kept.OnlyDeactivate = true;
        kept.GetComponent<ParticleSystem>().Play();
        CFX_AutodestructWhenNoChildren holder = Fresh.Make<CFX_AutodestructWhenNoChildren>("Holder");
        GameObject child = Child<Transform>(holder, "Child").gameObject;
        GameObject fx = new GameObject("Fx");
        ParticleSystem inner = Child<ParticleSystem>(fx.transform, "Inner");
        // The fix component is expected to switch emission off on the inner system at once and
        // back on within the 0.9 s that follows.
        fx.AddComponent<CFX_ShurikenThreadFix>();
        Assert.False(inner.enableEmission);

        Fresh.Frames(0.9f);
        Assert.True(inner.enableEmission);
        Assert.True(inner.IsAlive());
        // At 0.9 s the particles are still alive and the holder still has its child. By 1.6 s the
        // particles have ended, so burst is destroyed, kept is only deactivated, and holder is
        // destroyed once its last child is gone.
        Assert.True(burst && holder && kept.gameObject.activeSelf);
        UnityEngine.Object.Destroy(child);
        Fresh.Frames(0.7f);
        Assert.True(burst == null);
        Assert.True(kept != null);
        Assert.False(kept.gameObject.activeSelf);
        Assert.True(holder == null);
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void CfxMotions_RotateTranslateAndOrbitAtTheirRates()
    {
        Fresh.Reset();
        CFX2_AutoRotate spin = Fresh.Make<CFX2_AutoRotate>("Spin");
        CFX_AutoRotate turn = Fresh.Make<CFX_AutoRotate>("Turn");
        turn.rotation = new Vector3(0, 0, 90);
        CFX_Demo_RandomDir aim = Fresh.Make<CFX_Demo_RandomDir>("Aim");
        CFX_Demo_RandomDirectionTranslate mover = Fresh.Make<CFX_Demo_RandomDirectionTranslate>("Mover");
        CFX_Demo_RandomDirectionTranslate faller = Fresh.Make<CFX_Demo_RandomDirectionTranslate>("Faller");
        faller.speed = 0;
        faller.gravity = true;
        CFX_Demo_RotateCamera orbit = Fresh.Make<CFX_Demo_RotateCamera>("Orbit");
        orbit.rotationCenter = new GameObject("Centre").transform;
        orbit.transform.position = new Vector3(0, 0, -10);
        orbit.speed = 90;
        Fresh.Frames(1f);

        // After one second: CFX2_AutoRotate's defaults turn it 40 degrees about y, and the 90
        // degrees per second setting turns z by 90. The random direction only sets yaw.
        Assert.Equal(40f, spin.transform.eulerAngles.y, 1);
        Assert.Equal(90f, turn.transform.eulerAngles.z, 1);
        Assert.InRange(aim.transform.eulerAngles.y, 0f, 360f);
        Assert.Equal(0f, aim.transform.eulerAngles.x + aim.transform.eulerAngles.z, 3);
        Vector3 moved = mover.transform.position;
        // The mover is expected to travel along +z only, between 0.1 and 30 units in one second.
        // The faller, with speed 0, ends Physics.gravity.y below its start.
        Assert.Equal(0f, moved.x + moved.y, 3);
        Assert.InRange(moved.z, 0.1f, 30f);
        Near(new Vector3(0, Physics.gravity.y, 0), faller.transform.position);
        // Orbiting the origin from (0, 0, -10) at 90 degrees per second lands at (-10, 0, 0) after
        // one second.
        Near(new Vector3(-10, 0, 0), orbit.transform.position);
        // The static flag halts every orbiting instance, so the position holds through another 0.5
        // s.
        CFX_Demo_RotateCamera.rotating = false;
        Fresh.Frames(0.5f);
        Near(new Vector3(-10, 0, 0), orbit.transform.position);
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void ResultEffects_HeartsThenStarsRideASplineFromThePlayerAndVanish_JumpHeartAboveHer()
    {
        Fresh.Reset();
        new GameObject("DataCenter").AddComponent<CSDataCenterScript>();
        foreach (string name in new[] { "ResultHeart", "ResultStar", "JumpHeart" })
        {
            GameObject prefab = Engine.NewAsset(name);
            if (name != "JumpHeart")
            {
                prefab.AddComponent<CSResultEffectSplineScript>();
            }
            Engine.RegisterAsset(name, prefab);
        }
        UniSplineComponent spline = new GameObject("Spline").AddComponent<UniSplineComponent>();
        // A straight vertical spline from 0 to 20, so a heart riding it has a height strictly
        // inside that range mid-flight.
        spline.points = new[] { Vector3.zero, new Vector3(0, 20, 0) };
        CSPlayerControllerScript player = Wired<CSPlayerControllerScript>("Player", p =>
        {
            p.gameObject.AddComponent<Animator>();
            p.m_RotateEffect = p.gameObject.AddComponent<ParticleSystem>();
            p.m_RotateEffect_Max = new GameObject("RotateMax");
            p.m_EffectSpline = new[] { spline };
            p.m_ShowEffectDuration = 0.5f;
        });

        player.OnSuccessResult1();
        // Past the 0.5 s show duration the heart appears as a child of the player. 0.5 s later it
        // is mid-spline between y 1 and 19.
        Fresh.Frames(0.6f);
        Transform heart = player.transform.Find("ResultHeart(Clone)");
        Assert.NotNull(heart);
        Fresh.Frames(0.5f);
        Assert.InRange(heart.position.y, 1f, 19f);
        player.OnSuccessResult2();
        // The second result is expected to clear the heart within 2 s and show a star.
        Fresh.Frames(2f);
        Assert.True(heart == null);
        Assert.NotNull(player.transform.Find("ResultStar(Clone)"));

        // The jump heart is expected just above the player's origin: y within 1.7 to 2 and x
        // within 0.2 of the centre.
        player.OnPlayJumpSound();
        Transform jump = player.transform.Find("JumpHeart(Clone)");
        Assert.InRange(jump.position.y, 1.7f, 2f);
        Assert.InRange(jump.position.x, -0.2f, 0.2f);
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void FlyHammer_ShowsTheEffectForItsPower_AndShakesOnTheCentreLine()
    {
        Fresh.Reset();
        CSFlyHammerScript fly = Wired<CSFlyHammerScript>("KiraraFlyHammer", f =>
        {
            f.m_Hammer = Child<Transform>(f, "Hammer").gameObject;
            f.m_MinEffect = Child<Transform>(f, "Min").gameObject;
            f.m_MidEffect = Child<Transform>(f, "Mid").gameObject;
            f.m_MaxEffect = Child<Transform>(f, "Max").gameObject;
        });
        GameObject[] effects = { fly.m_MinEffect, fly.m_MidEffect, fly.m_MaxEffect };
        Func<string> shown = () => string.Concat(effects.Select(e => e.activeSelf ? "1" : "0"));
        Assert.Equal("000", shown());
        // The power bands traced here are: below 50 shows nothing, 50 to below 67 shows Min, 67 to
        // below 84 shows Mid, and 84 up shows Max.
        string[] byPower = new[] { 49.9f, 50f, 66.9f, 67f, 83.9f, 84f }.Select(power =>
        {
            fly.SetEffect(power);
            return shown();
        }).ToArray();
        Assert.Equal(new[] { "000", "100", "100", "010", "010", "001" }, byPower);

        fly.m_Hammer.transform.position = new Vector3(0.5f, 1, 2);
        float drift = 0f;
        // Thirty 1/30 s frames give one second of shaking. The hammer starts at x 0.5 and is
        // expected to be pulled onto the x = 0 centre line, jitter within 0.025 in x and y, and
        // keep z at 2.
        for (int i = 0; i < 30; i++)
        {
            Frame();
            drift = Math.Max(drift, Math.Abs(fly.m_Hammer.transform.position.y - 1));
        }
        Vector3 shaken = fly.m_Hammer.transform.position;
        Assert.InRange(shaken.x, -0.025f, 0.025f);
        Assert.InRange(drift, 0f, 0.025f);
        Assert.Equal(2f, shaken.z);
        Assert.Empty(Debug.Errors);
    }

    /// <summary>
    /// Body0 keeps its Animation on a child with the Rotate and Throw clips, while Body1 has a
    /// clip-less Animation on its root; the rebuild tests rely on that difference.
    /// </summary>
    static CSAthlete AthleteRig()
    {
        GameObject body0 = Engine.NewAsset("Body0");
        Animation clips = Child<Animation>(body0.transform, "Rig");
        clips.AddClip(new AnimationClip(), "Rotate");
        clips.AddClip(new AnimationClip(), "Throw");
        GameObject body1 = Engine.NewAsset("Body1");
        body1.AddComponent<Animation>();
        return Wired<CSAthlete>("Athlete", a =>
        {
            a.PlayerArray = new[] { new CSAthlete.CSPlayer { m_Body = body0 }, new CSAthlete.CSPlayer { m_Body = body1 } };
            a.AthleteUseVoice = new[] { Engine.NewAsset("Voice0"), Engine.NewAsset("Voice1") };
        });
    }

    /// <summary>
    /// Names of the direct children in child order.
    /// </summary>
    static string[] Children(Component parent)
    {
        return parent.transform.Cast<Transform>().Select(t => t.name).ToArray();
    }

    [Fact]
    public void Athlete_BuildsBodyAndVoice_ButtonClickRebuildsThem()
    {
        Fresh.Reset();
        CSAthlete athlete = AthleteRig();
        GameObject button = new GameObject("Button", typeof(ButtonClick));
        Fresh.Frames(0.1f);
        GameObject body = athlete.switchAthlete;
        // The athlete sits at local (1000, 0, 0) with the body clone at that world position and
        // the voice clone parented to it.
        Assert.Equal(new Vector3(1000, 0, 0), athlete.transform.localPosition);
        Assert.Equal(new[] { "Body0(Clone)", "Voice0(Clone)" }, Children(athlete));
        Assert.Equal(new Vector3(1000, 0, 0), body.transform.position);
        Assert.Same(athlete.transform, athlete.AthleteVoice.transform.parent);

        // The old body is expected gone at once, with no frame step between the click and the
        // check.
        button.SendMessage("OnClick");
        Assert.True(body == null);
        Assert.Equal(new[] { "Body0(Clone)", "Voice0(Clone)" }, Children(athlete));

        // Body1 gets Rotate and Throw although its own Animation has none, so they are copied from
        // athlete zero's rig.
        athlete.Athlete(1);
        Assert.Equal(new[] { "Body1(Clone)", "Voice1(Clone)" }, Children(athlete));
        Assert.Equal(new[] { "Rotate", "Throw" }, athlete.switchAthlete.GetComponent<Animation>().Cast<AnimationState>().Select(s => s.name));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void AthleteViewer_RebuildsTheChosenAthleteWithAthleteZerosClips()
    {
        Fresh.Reset();
        CSAthlete athlete = AthleteRig();
        CSAthleteViewer viewer = athlete.gameObject.AddComponent<CSAthleteViewer>();
        viewer.SelectNum = 1;
        Fresh.Frames(0.1f);
        GameObject first = athlete.switchAthlete;
        // Stray children added here must also be cleared by ChangeLook.
        foreach (string old in new[] { "Old1", "Old2" })
        {
            new GameObject(old).transform.parent = athlete.transform;
        }

        viewer.ChangeLook();
        Assert.True(first == null);
        Assert.Equal(new[] { "Body1(Clone)", "Voice1(Clone)" }, Children(athlete));
        Assert.Equal(new[] { "Rotate", "Throw" }, athlete.switchAthlete.GetComponent<Animation>().Cast<AnimationState>().Select(s => s.name));
        Assert.Null(GameObject.Find("Body0(Clone)"));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void KiraraAnimator_DrivesAndReadsItsAnimator()
    {
        Fresh.Reset();
        GameObject kirara = new GameObject("Kirara");
        Animator animator = kirara.AddComponent<Animator>();
        kirara.AddComponent<KiraraAnimator>();
        KiraraAnimator.StartRotate(true);
        KiraraAnimator.Throwing(true);
        KiraraAnimator.Success(true);
        KiraraAnimator.Reward(true);
        KiraraAnimator.RotateSpeed(0.7f);
        KiraraAnimator.FailSelect(2f);
        // IsRotate is read from this bool set on the Animator directly, while the other queries
        // read the flags set through KiraraAnimator.
        animator.SetBool("IsRotate", true);
        Assert.True(KiraraAnimator.IsStart() && KiraraAnimator.IsThrow() && KiraraAnimator.IsSuccess() && KiraraAnimator.IsRotate());
        Assert.True(animator.GetBool("IsReward"));
        Assert.Equal(new[] { 0.7f, 2f }, new[] { animator.GetFloat("RoSpeed"), animator.GetFloat("Fail") });

        Func<string> state = () => string.Concat(new[] { KiraraAnimator.IsRotating(), KiraraAnimator.IsThrowToWatching(), KiraraAnimator.IsWatching(), KiraraAnimator.IsTurnRound() }.Select(b => b ? "1" : "0"));
        // Each named state answers exactly one query, so each string has one 1.
        string[] states = new[] { "RotateTree", "Throw", "Watching", "TurnRound" }.Select(name =>
        {
            animator.Play(name);
            return state();
        }).ToArray();
        Assert.Equal(new[] { "1000", "0100", "0010", "0001" }, states);
        Fresh.Frames(0.5f);
        Assert.True(KiraraAnimator.IsPlaying() > 0);
        // IsPlaying reports the normalized time of the current state on layer 0.
        Assert.Equal(animator.GetCurrentAnimatorStateInfo(0).normalizedTime, KiraraAnimator.IsPlaying());

        // Reset is expected to clear every bool and float and return the Animator to the Idle
        // state, where no query is true.
        KiraraAnimator.ResetAnimator();
        Assert.False(KiraraAnimator.IsStart() || KiraraAnimator.IsThrow() || KiraraAnimator.IsSuccess() || animator.GetBool("IsReward"));
        Assert.Equal(new[] { 0f, 0f }, new[] { animator.GetFloat("RoSpeed"), animator.GetFloat("Fail") });
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
        Assert.Equal("0000", state());
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void Dialog_ShowsTitleMessageAndTheAskedButtons()
    {
        Fresh.Reset();
        CSDialogSystemScript dialog = Fresh.Make<CSDialogSystemScript>("Dialog");
        dialog.m_DialogTitle = Child<UILabel>(dialog, "Title");
        dialog.m_DialogInfo = Child<UILabel>(dialog, "Info");
        GameObject yes = dialog.m_YesButton = Child<Transform>(dialog, "Yes").gameObject;
        GameObject no = dialog.m_NoButton = Child<Transform>(dialog, "No").gameObject;
        dialog.gameObject.SetActive(false);

        dialog.ShowDialog("Buy?", "100 coins", CSDialogSystemScript.YESNOBUTTON.YES_BUTTON);
        Assert.True(dialog.gameObject.activeSelf);
        Assert.Equal(new[] { "Buy?", "100 coins" }, new[] { dialog.m_DialogTitle.text, dialog.m_DialogInfo.text });
        Assert.True(yes.activeSelf && !no.activeSelf);
        // A single button is centred at x 0. With both buttons they sit at x -60 and x 60, all at
        // y -165.
        Assert.Equal(new Vector3(0, -165, 0), yes.transform.localPosition);

        dialog.ShowDialog("Sorry", "Too few coins", CSDialogSystemScript.YESNOBUTTON.NO_BUTTON);
        Assert.True(no.activeSelf && !yes.activeSelf);
        Assert.Equal(new Vector3(0, -165, 0), no.transform.localPosition);

        dialog.ShowDialog("Buy?", "200 coins", CSDialogSystemScript.YESNOBUTTON.YESNO_BUTTON);
        Assert.True(yes.activeSelf && no.activeSelf);
        Assert.Equal(new Vector3(-60, -165, 0), yes.transform.localPosition);
        Assert.Equal(new Vector3(60, -165, 0), no.transform.localPosition);
        Assert.Equal("200 coins", dialog.m_DialogInfo.text);
        Assert.Empty(Debug.Errors);
    }

    /// <summary>
    /// One fixed step of a thirtieth of a second.
    /// </summary>
    static void Frame()
    {
        Engine.Step(1f / 30f);
    }

    [Fact]
    public void LogConsole_CollectsTheLog_ShowsHidesAndClearsIt_WithOrWithoutStackTraces()
    {
        Fresh.Reset();
        Fresh.Make<LogConsole>("LogConsole");
        // Two consoles draw only one set of controls, so the second one adds nothing.
        Fresh.Make<LogConsole>("SecondConsole");
        Frame();
        Debug.Log("hello");
        Frame();
        Assert.Equal(new[] { "Show Logs" }, GUILayout.Drawn);
        // A press takes two frames to show, one for the click to be read and one for the new
        // layout to be drawn.
        GUILayout.Press("Show Logs");
        Frame();
        Frame();
        Assert.Equal(new[] { "Hide Logs", "Clear Logs", "Stack Trace", "hello" }, GUILayout.Drawn);

        GUILayout.Press("Stack Trace");
        Frame();
        // With stack traces on, each entry starts with its message and then carries the trace,
        // which names this test method.
        Assert.StartsWith("hello", GUILayout.Drawn[3]);
        Assert.Contains(nameof(LogConsole_CollectsTheLog_ShowsHidesAndClearsIt_WithOrWithoutStackTraces), GUILayout.Drawn[3]);
        GUILayout.Press("Clear Logs");
        Frame();
        Assert.Equal(new[] { "Hide Logs", "Clear Logs", "Stack Trace" }, GUILayout.Drawn);
        GUILayout.Press("Hide Logs");
        Frame();
        Frame();
        Assert.Equal(new[] { "Show Logs" }, GUILayout.Drawn);
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void LogConsole_KeepsTheLast500()
    {
        Fresh.Reset();
        Fresh.Make<LogConsole>("LogConsole");
        Frame();
        for (int i = 0; i < 600; i++)
        {
            Debug.Log("line " + i);
        }
        GUILayout.Press("Show Logs");
        Frame();
        Frame();
        string[] lines = GUILayout.Drawn.Skip(3).ToArray();
        Assert.Equal(500, lines.Length);
        Assert.Equal(new[] { "line 100", "line 599" }, new[] { lines[0], lines[499] });
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void Background_SwitchesFieldAndRewardAndShowsTheDropZoneForPlay()
    {
        Fresh.Reset();
        GameObject ground = new GameObject("Ground60") { tag = "Ground60" };
        CSBackgorundControl control = Fresh.Make<CSBackgorundControl>("Backgrounds");
        control.m_FeildBackground = Child<UITexture>(control, "Field");
        control.m_RewardBackground = Child<UITexture>(control, "Reward");
        // The digits stand for ground, field and reward, with 1 for active. At start the ground is
        // hidden and the field is shown.
        Func<string> shown = () => string.Concat(new[] { ground, control.m_FeildBackground.gameObject, control.m_RewardBackground.gameObject }.Select(g => g.activeSelf ? "1" : "0"));
        Fresh.Frames(0.1f);
        Assert.Equal("010", shown());
        control.GoToReward();
        Assert.Equal("001", shown());
        control.BackSetting();
        // After BackSetting, play mode is expected to show the ground drop zone beside the field.
        control.GoToGamePlay();
        Assert.Equal("110", shown());
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void CameraPosition_GivesTheTargetsScreenPoint()
    {
        Fresh.Reset();
        GameObject view = new GameObject("FingerMoveView") { tag = "FingerMoveView" };
        view.transform.position = new Vector3(0, 0, 10);
        CSGetCameraPosition camera = new GameObject("UICamera", typeof(Camera)).AddComponent<CSGetCameraPosition>();
        camera.GetStartTarget();
        Assert.Same(view.transform, camera.target);
        // A target straight ahead at depth 10 maps to the screen centre (640, 360), with the depth
        // kept as z.
        Near(new Vector3(640, 360, 10), camera.V3Position());
        view.transform.position = new Vector3(1, -1, 10);
        Vector2 point = camera.V2Position();
        Assert.True(point.x > 640 && point.y < 360);
        // Moving the target one unit right and one down is expected to shift the point by equal
        // pixel amounts, right and down.
        Assert.Equal(360 - point.y, point.x - 640, 3);
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void PromoButton_OpensItsPageOnClick()
    {
        Fresh.Reset();
        // The click is expected to record the button's fixed page as opened.
        Fresh.Make<CSPelrariaButtonScript>("PelrariaButton").SendMessage("OnClick");
        Assert.Equal("http://promo.example/app", Application.OpenedURL);
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void Inventory_EquipItemsDressesTheAttachmentPointsOnce_RandomItemOnClick()
    {
        Fresh.Reset();
        InvDatabase db = Fresh.Make<InvDatabase>("Database");
        db.databaseID = 1;
        db.items.Add(new InvBaseItem { id16 = 4, name = "Sword", slot = InvBaseItem.Slot.Weapon, attachment = Engine.NewAsset("Sword") });
        db.items.Add(new InvBaseItem { id16 = 5, name = "Shield", slot = InvBaseItem.Slot.Shield, attachment = Engine.NewAsset("Shield") });
        GameObject knight = new GameObject("Knight");
        InvAttachmentPoint hand = Child<InvAttachmentPoint>(knight.transform, "Hand");
        InvAttachmentPoint arm = Child<InvAttachmentPoint>(knight.transform, "Arm");
        hand.slot = InvBaseItem.Slot.Weapon;
        arm.slot = InvBaseItem.Slot.Shield;
        // Item IDs carry the database ID in the high 16 bits and id16 in the low bits, so (1 <<
        // 16) | 4 = 65540 resolves to database 1, item 4, the Sword. 99 is database 0, item 99,
        // which no database holds, so it logs a warning.
        knight.AddComponent<EquipItems>().itemIDs = new[] { (1 << 16) | 4, (1 << 16) | 5, 99 };
        Fresh.Frames(0.1f);

        InvEquipment equipment = knight.GetComponent<InvEquipment>();
        InvGameItem sword = equipment.GetItem(InvBaseItem.Slot.Weapon);
        Assert.Equal("Sword", sword.baseItem.name);
        Assert.Equal("Shield", equipment.GetItem(InvBaseItem.Slot.Shield).baseItem.name);
        // Quality and level are random, so only their ranges are checked.
        Assert.InRange(sword.quality, InvGameItem.Quality.Broken, InvGameItem.Quality.Legendary);
        Assert.InRange(sword.itemLevel, 1, 50);
        Assert.Equal(new[] { "Sword(Clone)", "Shield(Clone)" }, new[] { hand.transform.GetChild(0).name, arm.transform.GetChild(0).name });
        // EquipItems is expected to remove itself once it has equipped.
        Assert.Null(knight.GetComponent<EquipItems>());
        Assert.Contains("Warning: Can't resolve the item ID of 99", Debug.Logs);

        EquipRandomItem random = Fresh.Make<EquipRandomItem>("RandomButton");
        // A click with no equipment set is expected to do nothing. Once equipment is set, one
        // click equips exactly one of the two items.
        random.SendMessage("OnClick");
        random.equipment = Fresh.Make<InvEquipment>("Squire");
        random.SendMessage("OnClick");
        Assert.Single(new[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield }, s => random.equipment.GetItem(s) != null);
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void AttachmentPoint_KeepsOneModelOnThePoint_NullRemovesIt()
    {
        Fresh.Reset();
        GameObject helmet = Engine.NewAsset("Helmet");
        InvAttachmentPoint head = Fresh.Make<InvAttachmentPoint>("Head");
        head.transform.position = new Vector3(0, 2, 0);
        GameObject first = head.Attach(helmet);
        // Attaching the same prefab again returns the existing instance. A different prefab
        // replaces it after the frame and sits at the point's position.
        Assert.Same(first, head.Attach(helmet));
        GameObject second = head.Attach(Engine.NewAsset("Hood"));
        Fresh.Frames(0.1f);
        Assert.True(first == null);
        Assert.Equal(new[] { "Hood(Clone)" }, Children(head));
        Assert.Equal(new Vector3(0, 2, 0), second.transform.position);

        head.Attach(null);
        Fresh.Frames(0.1f);
        Assert.Equal(0, head.transform.childCount);
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void Slots_PickAnItemUpAndPutItIntoStorageOrBackOnTheKnight()
    {
        Fresh.Reset();
        InvGameItem sword = new InvGameItem(4, new InvBaseItem { name = "Sword", slot = InvBaseItem.Slot.Weapon });
        InvEquipment equipment = Fresh.Make<InvEquipment>("Knight");
        equipment.Equip(sword);
        UIEquipmentSlot weapon = Fresh.Make<UIEquipmentSlot>("WeaponSlot");
        weapon.equipment = equipment;
        weapon.slot = InvBaseItem.Slot.Weapon;
        UIItemStorage bag = Fresh.Make<UIItemStorage>("Bag");
        UIStorageSlot pocket = Fresh.Make<UIStorageSlot>("BagSlot");
        pocket.storage = bag;
        pocket.slot = 3;
        UIEquipmentSlot unbound = Fresh.Make<UIEquipmentSlot>("UnboundSlot");

        // Clicking a filled slot picks its item up as the shared dragged item. A slot with no
        // equipment leaves it held, and storage slot 3 takes it.
        weapon.SendMessage("OnClick");
        Assert.Null(equipment.GetItem(InvBaseItem.Slot.Weapon));
        Assert.Same(sword, UIItemSlot.draggedItem);
        unbound.SendMessage("OnClick");
        Assert.Same(sword, UIItemSlot.draggedItem);
        pocket.SendMessage("OnClick");
        Assert.Same(sword, bag.GetItem(3));
        Assert.Null(UIItemSlot.draggedItem);

        // Picking it back out of storage and clicking the weapon slot is expected to re-equip it
        // and empty the hand.
        pocket.SendMessage("OnClick");
        weapon.SendMessage("OnClick");
        Assert.Null(bag.GetItem(3));
        Assert.Same(sword, equipment.GetItem(InvBaseItem.Slot.Weapon));
        Assert.Null(UIItemSlot.draggedItem);
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void ObsoleteSprites_ReportTheirType()
    {
        Fresh.Reset();
        UISprite[] sprites = { Fresh.Make<UIFilledSprite>("Filled"), Fresh.Make<UISlicedSprite>("Sliced"), Fresh.Make<UITiledSprite>("Tiled") };
        Assert.Equal(new[] { UIBasicSprite.Type.Filled, UIBasicSprite.Type.Sliced, UIBasicSprite.Type.Tiled }, sprites.Select(s => s.type));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void TestStartMenu_SlidesInThenOutAndRemovesItself()
    {
        Fresh.Reset();
        TestStartMenu menu = Fresh.Make<TestStartMenu>("StartMenu");
        Frame();
        // After one frame the menu starts off to the left, past x -1400. By 0.8 s it rests at (0,
        // 0, -14).
        Assert.True(menu.transform.localPosition.x < -1400);
        Fresh.Frames(0.8f);
        Near(new Vector3(0, 0, -14), menu.transform.localPosition);
        menu.FadeOut();
        // After FadeOut the menu still exists at 0.3 s and has removed itself by 0.6 s.
        Fresh.Frames(0.3f);
        Assert.True(menu);
        Fresh.Frames(0.3f);
        Assert.True(menu == null);
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void RewardButtonPanel_HidesItsRetryButtonUntilShown()
    {
        Fresh.Reset();
        GameObject retry = new GameObject("RetryButton");
        // The retry button is expected hidden as soon as the panel activates.
        CSRewardButtonPanelScript panel = Wired<CSRewardButtonPanelScript>("ButtonPanel", p => p.m_RetryButton = retry);
        Assert.False(retry.activeSelf);
        panel.ShowRetryButton();
        Assert.True(retry.activeSelf);
        Assert.Empty(Debug.Errors);
    }
}
