using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts a fresh run of the engine with a data folder of its own, as a new start of the player.</summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            Environment.SetEnvironmentVariable(Application.PersistentDataPathVariable, DataPath);
            Engine.Reset();
            NewRun();
        }

        static System.Collections.Generic.Dictionary<FieldInfo, object> s_FirstValues;

        /// <summary>Gives the game's static state back its first values, as a new start of the player does.</summary>
        protected static void NewRun()
        {
            if (s_FirstValues == null)
            {
                s_FirstValues = new System.Collections.Generic.Dictionary<FieldInfo, object>();
                foreach (var type in typeof(Visitor).Assembly.GetTypes())
                {
                    if (type.ContainsGenericParameters) continue;
                    Snapshot(type);
                    for (var b = type.BaseType; b != null; b = b.BaseType)
                        if (b.IsGenericType && !b.ContainsGenericParameters) Snapshot(b);
                }
            }
            foreach (var pair in s_FirstValues) pair.Key.SetValue(null, pair.Value);
        }

        static void Snapshot(Type type)
        {
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!field.IsLiteral && !field.IsInitOnly && !s_FirstValues.ContainsKey(field)) s_FirstValues[field] = field.GetValue(null);
        }

        protected static void Frames(int count) => Engine.Run(count);

        /// <summary>Clears the static fields of the given types, as a new start of the player would find them.</summary>
        protected static void ResetStatics(params Type[] types)
        {
            foreach (var type in types)
            {
                foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
        }

        public virtual void Dispose()
        {
            Engine.Reset();
            if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
        }
    }
}
