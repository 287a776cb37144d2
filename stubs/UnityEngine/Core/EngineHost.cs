// The engine stand-in's face to its host program (the part of Unity that loads scenes from their
// files and runs the player loop): the scene table, the frame loop, prefabs and the blank objects
// scene files would set, and the device input the host feeds. Not a Unity API.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Destroys every object and clears the engine's and the stand-ins' state: a fresh start of
        // the player on a fresh device.
        public static void Reset(string dataDir = null)
        {
            foreach (GameObject go in Engine.RootObjects().ToList())
            {
                Engine.DestroyNow(go);
            }
            Engine.Reset();
            Engine.SceneBuilders.Clear();
            Engine.BuildScenes.Clear();
            SceneManager.ClearListeners();
            Resources.Clear();
            Input.Clear();
            TouchScreenKeyboard.Close();
            Application.Configure(dataDir);
            PlayerPrefs.Forget();
            RenderTexture.ResetState();
            UnityEngine.Android.DevicePermissions.Reset();
            Facebook.Unity.FB.ResetState();
            GoogleMobileAds.Api.RewardBasedVideoAd.ResetState();
            global::Everyplay.ResetState();
            Firebase.RemoteConfig.FirebaseRemoteConfig.ResetState();
            GameSparks.Core.GSServerStandIn.Reset();
            FaceCoreStandIn.FaceTrackerStandIn.Reset();
            TwilioStandIn.TwilioPeerStandIn.Reset();
        }

        // A scene of the build: the builder creates the scene's objects, as its scene file would.
        public static void RegisterScene(string name, Action build)
        {
            Engine.SceneBuilders[name] = build;
            if (!Engine.BuildScenes.Contains(name))
            {
                Engine.BuildScenes.Add(name);
            }
        }

        // Loads the first scene now, as the player does at launch.
        public static void Launch(string firstScene)
        {
            Engine.LoadNow(firstScene, LoadSceneMode.Single);
        }

        public static void Step(float deltaTime)
        {
            Engine.Step(deltaTime);
        }

        public static void Quit()
        {
            Engine.Broadcast("OnApplicationQuit", null);
        }


        // A prefab: a GameObject outside every scene; Instantiate makes live copies of it.
        public static GameObject NewPrefab(string name, params Type[] components)
        {
            return new GameObject(name, null, components, true);
        }

        // A child object; under a prefab it stays part of the prefab.
        public static GameObject NewChild(GameObject parent, string name, params Type[] components)
        {
            return new GameObject(name, parent.transform, components);
        }

        // Gives each serialized reference of the component that is still empty a blank object of
        // its type, as the scene file would have set it.
        public static void Fill(Component component, params string[] leaveEmpty)
        {
            Filler.Fill(component, 0, leaveEmpty);
        }

        // The concrete component a blank reference of an abstract type gets (Graphic: Image, ...).
        public static void UseForBlank(Type abstractType, Type concrete)
        {
            Filler.RegisterConcrete(abstractType, concrete);
        }

        public static void RegisterResource(string path, Object asset)
        {
            Resources.Register(path, asset);
        }

        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        // A touch at a screen point: the pointer moves there and is down for one frame.
        public static void Touch(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Input.Press(KeyCode.Mouse0);
        }

        public static IEnumerable<GameObject> AllObjects()
        {
            return Engine.AllGameObjects();
        }
    }
}
