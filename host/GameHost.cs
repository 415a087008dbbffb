using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>Starts the game as the Unity player would: a fresh engine, the scenes registered, the first scene loaded.</summary>
    public static class GameHost
    {
        public static void boot(string saveFolder, string firstScene = "Launcher", float startSeconds = 6)
        {
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            Engine.reset();
            resetGameStatics();
            Application.persistentDataPath = saveFolder;
            Scenes.register();
            Engine.loadScene(firstScene);
            Engine.run(startSeconds);
        }

        static List<(FieldInfo field, object value)> startValues;

        /// <summary>Puts every static field of the game back to its start value, as a new process would have it.</summary>
        static void resetGameStatics()
        {
            startValues ??= typeof(GameData).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, copy(f.GetValue(null)))).ToList();
            foreach (var (field, value) in startValues) field.SetValue(null, copy(value));
        }

        static object copy(object v) => v switch
        {
            Array a => a.Clone(),
            IDictionary d => Activator.CreateInstance(v.GetType(), d),
            IList l when v.GetType().IsGenericType => Activator.CreateInstance(v.GetType(), l),
            _ => v
        };
    }
}
