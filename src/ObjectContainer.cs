/*
 * Holds prefab references assigned in the Unity inspector, split into two serializable groups, one
 * of audio sources and one of particle objects, each kept as a single field on the component.
 */
using System;
using UnityEngine;

/// <summary>
/// The rhythm game's shared prefabs: the one-shot sound sources Sounds spawns from the audio pool
/// and the particle prefabs Shurikens plays.
/// </summary>
public class ObjectContainer : SingletonMono<ObjectContainer>
{
    /// <summary>
    /// Without Serializable, Unity would neither save these references with the scene nor show them
    /// in the inspector.
    /// </summary>
    [Serializable]
    public class AudioPrefabs
    {
        public AudioSource bad;
        public AudioSource great;
        public AudioSource perfect_1;
        public AudioSource perfect_2;
        public AudioSource perfect_3;
        public AudioSource buttonClicked;
        public AudioSource cooldown;
        public AudioSource exitPanel;
        public AudioSource iconClicked;
        public AudioSource playClicked;
        public AudioSource scoreUp;
        public AudioSource scoreEnd;
        public AudioSource selectSong;
        public AudioSource star;
        public AudioSource clapping;
        public AudioSource reach45stars;
        public AudioSource crazySuccess;
        public AudioSource popup;
        public AudioSource shopOpen;
        public AudioSource filterClick;
        public AudioSource changeScene;
        public AudioSource shareVideo;
        public AudioSource buySuccess;
        public AudioSource challengeFails;
    }

    [Serializable]
    public class ShurikenPrefabs
    {
        public GameObject DropPaper;
    }

    /// <summary>
    /// Built here so the groups exist in code at once; Unity replaces them with the saved values
    /// when it loads the component.
    /// </summary>
    public AudioPrefabs audio = new AudioPrefabs();
    public ShurikenPrefabs shuriken = new ShurikenPrefabs();
}
