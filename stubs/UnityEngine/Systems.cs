// A stand-in for the Unity engine's input, time, camera, sound, particles, animation and settings,
// not Unity itself: only the members that the game's scripts and the example use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime = 1f / 60;
        public static float time;
    }

    public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    /// <summary>One pointer, in screen pixels, and the keys; the host sets them between frames.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        static bool buttonDown, buttonReleased;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetMouseButton(int button) => buttonDown;

        /// <summary>True only in the frame of release.</summary>
        public static bool GetMouseButtonUp(int button) => buttonReleased;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        public static void SetMouseButton(bool down)
        {
            buttonReleased |= buttonDown && !down;
            buttonDown = down;
        }

        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        internal static void EndFrame()
        {
            buttonReleased = false;
            keysDown.Clear();
        }
    }

    /// <summary>An orthographic camera: the screen's height spans twice orthographicSize world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 1280, pixelHeight = 720;

        public static Camera main
        {
            get
            {
                foreach (GameObject obj in PlayerLoop.objects)
                    if (obj.tag == "MainCamera" && obj.activeInHierarchy && obj.GetComponent<Camera>() is Camera camera)
                        return camera;
                return null;
            }
        }

        float PixelsPerUnit => pixelHeight / (2 * orthographicSize);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 offset = new Vector3((position.x - pixelWidth / 2f) / PixelsPerUnit, (position.y - pixelHeight / 2f) / PixelsPerUnit, position.z);
            return transform.position + offset;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            return new Vector3(offset.x * PixelsPerUnit + pixelWidth / 2f, offset.y * PixelsPerUnit + pixelHeight / 2f, offset.z);
        }
    }

    /// <summary>Kept in memory. Nothing in this project writes a key.</summary>
    public static class PlayerPrefs
    {
        static readonly HashSet<string> keys = new HashSet<string>();

        public static bool HasKey(string key) => keys.Contains(key);

        public static void DeleteAll()
        {
            keys.Clear();
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>Read from this machine: reachable when a network interface other than loopback is up.
        /// The host may set it.</summary>
        public static NetworkReachability internetReachability = NetworkInterface.GetAllNetworkInterfaces()
            .Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
    }

    /// <summary>Records the state it was last told to play.</summary>
    public class Animator : Behaviour
    {
        public string state;

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    /// <summary>Something that plays for a while from Play until Stop.</summary>
    public abstract class Playback : Behaviour
    {
        float playedAt;
        bool playing;

        public void Play()
        {
            playedAt = Time.time;
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }

        protected bool PlayingFor(float seconds) => playing && Time.time - playedAt < seconds;
    }

    /// <summary>Emits for its duration; its last particles live startLifetime longer.</summary>
    public class ParticleSystem : Playback
    {
        public float duration = 1, startLifetime = 1;

        public bool isEmitting => PlayingFor(duration);
        public bool isPlaying => PlayingFor(duration + startLifetime);
    }

    public class AudioSource : Playback
    {
        public float volume = 1;
        public float clipLength = 1;

        public bool isPlaying => PlayingFor(clipLength);
    }

    /// <summary>A blank placeholder with a name.</summary>
    public class Sprite : Object
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }
}
