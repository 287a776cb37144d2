// The solo games' scenes as their scene files hold them: "FaceDance" (FacedanceView: the rising
// face track, the score effects' pool, the music player, the end panel), "FaceDraw"
// (FaceDrawManager: the detect, draw and result panels, the two paint canvases under the camera,
// the pen, eraser, colour and size buttons) and "NoseDance" (FacePrankController: tutorial,
// gameplay and game-over panels with their inspector-wired buttons, mask choices, hazards); and
// the face core's face meshes a finished drawing and an emoji are put on.
using System;
using System.Collections.Generic;
using AudioVisualizer;
using Es.InkPainter;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public sealed class GamesSetup : ISceneSetup
    {
        // The score effects ScoreEffect spawns from the SFX pool, by name.
        private static readonly string[] ScoreEffects = { "SFX Perfect", "SFX Excellent", "SFX Great", "SFX Cool" };

        public void Register()
        {
            Scenes.Setup("FacedanceView", c => SetupFaceDance((FacedanceView)c));
            Scenes.Setup("FaceDrawManager", c => SetupFaceDraw((FaceDrawManager)c));
            Scenes.Setup("FacePrankController", c => SetupNoseDance((FacePrankController)c));
            // The face meshes a finished drawing is put on, each drawn by its renderer.
            Scenes.Setup("FaceCore", c =>
            {
                var core = (FaceCore)c;
                if (core.faceMesh4Texture == null)
                {
                    core.faceMesh4Texture = EngineHost.NewChild(c.gameObject, "faceMesh4Texture", typeof(MeshFilter), typeof(MeshRenderer)).GetComponent<MeshFilter>();
                }
                if (core.faceMesh4TexturePlane == null)
                {
                    core.faceMesh4TexturePlane = EngineHost.NewChild(c.gameObject, "faceMesh4TexturePlane", typeof(MeshFilter), typeof(MeshRenderer)).GetComponent<MeshFilter>();
                }
                // The emoji's face mesh, which the tracked face reshapes.
                if (core.faceMesh4Anim == null)
                {
                    core.faceMesh4Anim = EngineHost.NewChild(c.gameObject, "faceMesh4Anim", typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>();
                    core.faceMesh4Anim.sharedMesh = new Mesh();
                }
            });
        }





        // The scene's main camera, looking down +z at the world origin.
        private static void MainCamera()
        {
            var go = new GameObject("Main Camera", typeof(Camera));
            go.tag = "MainCamera";
            go.transform.position = new Vector3(0f, 0f, -10f);
        }

        private static void SetupFaceDance(FacedanceView view)
        {
            GameObject root = view.gameObject;
            MainCamera();

            // The music player the view plays the song on.
            GameObject music = Ui.Child(root, "AudioSampler", typeof(AudioSource), typeof(AudioSampler));
            music.GetComponent<AudioSampler>().audioSources = new[] { music.GetComponent<AudioSource>() };

            // The face track: its local units are the Constant lines, at a world scale of 0.01.
            GameObject track = Ui.Child(root, "contMe", typeof(FaceContainer));
            track.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
            FaceContainer container = track.GetComponent<FaceContainer>();
            GameObject sample = EngineHost.NewPrefab("FaceSprite", typeof(RectTransform), typeof(FaceSprite));
            FaceSprite sprite = sample.GetComponent<FaceSprite>();
            sprite.iconImg = Ui.Child(sample, "icon", typeof(Image)).GetComponent<Image>();
            sprite.trailImg = Ui.Child(sample, "trail", typeof(Image)).GetComponent<Image>();
            container.sample = sample;
            container.cache = Ui.Child(root, "SpriteCache", typeof(SpriteCache)).GetComponent<SpriteCache>();
            // Faces speed up from start to end speed over the game, evenly.
            Scenes.Set(container, "curve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
            Scenes.Fill(container);
            Scenes.Set(view, "contMe", container);

            // The pool of rank effects ScoreEffect shows on each hit, each showing its rank's word.
            GameObject pool = Ui.Child(root, "SFXPool", typeof(SpawnPool));
            SpawnPool spawnPool = pool.GetComponent<SpawnPool>();
            spawnPool.poolName = Constant.TAG_SFX;
            foreach (string effect in ScoreEffects)
            {
                GameObject prefab = EngineHost.NewPrefab(effect, typeof(RectTransform), typeof(SFXFaceDance));
                Ui.Text(prefab, "rank", effect.Substring("SFX ".Length));
                spawnPool._perPrefabPoolOptions.Add(new PrefabPool { prefab = prefab.transform });
            }

            // The crazy bar: five reports of a changing action fill it, ten of a held one drain it.
            CrazyEffect crazy = Ui.Child(root, "crazyEffect", typeof(CrazyEffect)).GetComponent<CrazyEffect>();
            crazy.fillbar = Ui.Child(crazy.gameObject, "fillbar", typeof(Image)).GetComponent<Image>();
            Scenes.Set(crazy, "incrSpeed", 6f);
            Scenes.Set(crazy, "dcrSpeed", 3f);
            Scenes.Fill(crazy);
            Scenes.Set(view, "crazyEffect", crazy);
        }

        private static void SetupFaceDraw(FaceDrawManager manager)
        {
            GameObject root = manager.gameObject;
            MainCamera();

            // Detecting the face: the progress bar and its percentage.
            manager.UIDetect = Ui.Child(root, "UIDetect");
            manager.rectTransformProgress = (RectTransform)Ui.Child(manager.UIDetect, "progress", typeof(Image)).transform;
            manager.TextProgress = Ui.Text(manager.UIDetect, "TextProgress");

            // Drawing: the clock, the tools with their highlight borders, the colours and sizes.
            manager.UIDraw = Ui.Child(root, "UIDraw");
            manager.TextTime = Ui.Text(manager.UIDraw, "TextTime");
            manager.BtnPen = Ui.Button(manager.UIDraw, "BtnPen");
            manager.ImgBorderPen = Ui.Child(manager.BtnPen.gameObject, "border", typeof(Image)).GetComponent<Image>();
            manager.BtnErase = Ui.Button(manager.UIDraw, "BtnErase");
            manager.ImgBorderErase = Ui.Child(manager.BtnErase.gameObject, "border", typeof(Image)).GetComponent<Image>();
            manager.BtnUndo = Ui.Button(manager.UIDraw, "BtnUndo");
            manager.ImgBorderUndo = Ui.Child(manager.BtnUndo.gameObject, "border", typeof(Image)).GetComponent<Image>();
            manager.BtnRedo = Ui.Button(manager.UIDraw, "BtnRedo");
            manager.ImgBorderRedo = Ui.Child(manager.BtnRedo.gameObject, "border", typeof(Image)).GetComponent<Image>();
            manager.sliderSize = Ui.Child(manager.UIDraw, "sliderSize", typeof(Slider)).GetComponent<Slider>();
            manager.sliderSize.value = 0.5f;
            manager.listBrushColor = new List<BrushColor>();
            foreach (var colour in new[] { ("Black", Color.black), ("Red", Color.red), ("Green", new Color(0f, 1f, 0f)), ("Blue", new Color(0f, 0f, 1f)) })
            {
                Button b = Ui.Button(manager.UIDraw, "BtnColor" + colour.Item1);
                b.targetGraphic = b.GetComponent<Image>();
                b.image.color = colour.Item2;
                BrushColor brush = b.gameObject.AddComponent<BrushColor>();
                brush.btn = b;
                brush.gameObjectActive = Ui.Child(b.gameObject, "selected", typeof(Image));
                manager.listBrushColor.Add(brush);
            }
            manager.brushColorDefault = manager.listBrushColor[0];
            foreach (var size in new[] { ("Small", 0.004f), ("Medium", 0.007f), ("Large", 0.012f) })
            {
                Ui.Button(manager.UIDraw, "BtnSize" + size.Item1).gameObject.AddComponent<BrushSize>().value_size = size.Item2;
            }

            // The result: the drawn face shown until the countdown ends.
            manager.UIResult = Ui.Child(root, "UIResult");
            manager.TextTimeShowFace = Ui.Text(manager.UIResult, "TextTimeShowFace");
            manager.rectTransformNoti = (RectTransform)Ui.Child(manager.UIResult, "noti").transform;

            // The paint canvases in front of the camera: the face (left) and the plane (right), each
            // a quad whose material has a white texture to paint on.
            manager.RootDraw = new GameObject("RootDraw");
            manager.opMesh = PaintCanvas(manager.RootDraw, "FaceCanvas", -1.2f);
            manager.opPlaneMesh = PaintCanvas(manager.RootDraw, "PlaneCanvas", 1.2f);

            // The face animation shown while detecting, on the face core's detect meshes.
            var anim = new GameObject("MeshAnimation", typeof(MeshFilter), typeof(MeshRenderer), typeof(Animator), typeof(MeshAnimation));
            MeshAnimation meshAnimation = anim.GetComponent<MeshAnimation>();
            meshAnimation.meshAnimation = anim.GetComponent<MeshRenderer>();
            meshAnimation.meshAnimationHead = EngineHost.NewChild(anim, "Head", typeof(MeshFilter), typeof(MeshRenderer)).GetComponent<MeshRenderer>();
            meshAnimation.animator = anim.GetComponent<Animator>();
            manager.meshAnimation = meshAnimation;
        }

        private static MeshRenderer PaintCanvas(GameObject parent, string name, float x)
        {
            GameObject go = EngineHost.NewChild(parent, name, typeof(MeshFilter), typeof(MeshRenderer), typeof(InkCanvas));
            go.transform.localPosition = new Vector3(x, 0f, 0f);
            go.transform.localScale = new Vector3(2f, 2f, 1f);
            var mesh = new Mesh();
            mesh.vertices = new[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f) };
            mesh.uv = new[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) };
            mesh.triangles = new[] { 0, 2, 1, 2, 3, 1 };
            go.GetComponent<MeshFilter>().sharedMesh = mesh;
            var texture = new Texture2D(512, 512);
            var white = new Color[512 * 512];
            for (int i = 0; i < white.Length; i++)
            {
                white[i] = Color.white;
            }
            texture.SetPixels(white);
            texture.Apply();
            go.GetComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Texture")) { mainTexture = texture };
            return go.GetComponent<MeshRenderer>();
        }

        private static void SetupNoseDance(FacePrankController game)
        {
            GameObject root = game.gameObject;
            MainCamera();

            // The face masks to choose from, one choice button each.
            const int masks = 3;
            game.characterSprites = new Sprite[masks];
            for (int i = 0; i < masks; i++)
            {
                game.characterSprites[i] = Sprite.Create(new Texture2D(4, 4), new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f));
                game.characterSprites[i].name = "mask" + i;
            }

            // The first start's tutorial, and the one shown on the first mask switch.
            game.tutorialVideo = Ui.Child(root, "tutorialVideo");
            Ui.Button(game.tutorialVideo, "btnGotIt", game, "ButtonGotIt");
            game.tutorialHideMask = Ui.Child(root, "tutorialHideMask");
            Ui.Button(game.tutorialHideMask, "btnGotItHideMask", game, "ButtonGotItHideMask");
            game.tutorialHideMask.SetActive(false);

            // Playing: the score, the serve hint, the mask switch and choices, exit.
            game.GameplayUIObject = Ui.Child(root, "GameplayUI");
            game.currentScoreText = Ui.Text(game.GameplayUIObject, "currentScoreText");
            game.tutorialText = Ui.Text(game.GameplayUIObject, "tutorialText", "Open your mouth to serve");
            Ui.Button(game.GameplayUIObject, "btnToggleMask", game, "ToggleMaskButton");
            game.maskSelectionBtn = Ui.Button(game.GameplayUIObject, "maskSelectionBtn");
            game.maskChoiceBtn = new Button[masks];
            for (int i = 0; i < masks; i++)
            {
                game.maskChoiceBtn[i] = Ui.Button(game.GameplayUIObject, "maskChoiceBtn" + i);
            }
            Ui.Button(game.GameplayUIObject, "btnExit", game, "ExitButton");

            // Game over: the mask played, this score and the best, play again, replay, exit.
            game.GameoverUIObject = Ui.Child(root, "GameoverUI");
            game.characterImage = Ui.Child(game.GameoverUIObject, "characterImage", typeof(Image)).GetComponent<Image>();
            game.yourScoreText = Ui.Text(game.GameoverUIObject, "yourScoreText");
            game.bestScoreText = Ui.Text(game.GameoverUIObject, "bestScoreText");
            Ui.Button(game.GameoverUIObject, "btnPlayAgain", game, "PlayAgainbutton");
            Ui.Button(game.GameoverUIObject, "btnWatchRecord", game, "WatchRecordButton");
            Ui.Button(game.GameoverUIObject, "btnExit", game, "ExitButton");

            // The hazards shown now and then during a rally, each with its animation and sound.
            game.hazards = new GameObject[2];
            for (int i = 0; i < game.hazards.Length; i++)
            {
                game.hazards[i] = Ui.Child(root, "hazard" + i, typeof(Animator), typeof(AudioSource));
            }
        }
    }
}
