// The stand-in's own host API (not Unity's): what the Unity editor or player would do around the game's
// scripts — register the scene builders, load a scene, run frames with the keys held in them, click,
// slide and toggle by object name, and reach the loaded objects.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandIn
{
    public static class Host
    {
        // A new world: no scenes, objects, time or keys
        public static void Reset()
        {
            Engine.Reset();
        }

        // The builder makes the scene's objects, as Unity's scene file would
        public static void RegisterScene(int buildIndex, Action build)
        {
            Engine.scenes[buildIndex] = build;
        }

        public static void LoadScene(int buildIndex)
        {
            Engine.LoadScene(buildIndex);
        }

        public static int SceneIndex
        {
            get { return Engine.sceneIndex; }
        }

        public static bool Quitting
        {
            get { return Engine.quitting; }
        }

        // The loaded objects, in the order they were made
        public static IEnumerable<GameObject> Objects
        {
            get { return Engine.objects.ToArray(); }
        }

        public static void Frame(params KeyCode[] held)
        {
            Engine.Frame(held);
        }

        // Frames for that many seconds with the keys held
        public static void Run(float seconds, params KeyCode[] held)
        {
            for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / Time.deltaTime)); i++)
            {
                Engine.Frame(held);
            }
        }

        // Clicks the Button on the active object of that name, when it is enabled and interactable
        public static bool Click(string name)
        {
            Button button = Find<Button>(name);
            if (button == null || !button.enabled || !button.interactable)
            {
                return false;
            }
            button.onClick.Invoke();
            return true;
        }

        public static bool Slide(string name, float value)
        {
            Slider slider = Find<Slider>(name);
            if (slider != null)
            {
                slider.value = value;
            }
            return slider != null;
        }

        public static bool Toggle(string name, bool on)
        {
            Toggle toggle = Find<Toggle>(name);
            if (toggle != null)
            {
                toggle.isOn = on;
            }
            return toggle != null;
        }

        // The component on the active object of that name
        public static T Find<T>(string name)
        {
            return Engine.objects.Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }
}
