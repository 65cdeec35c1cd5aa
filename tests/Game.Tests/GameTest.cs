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

        /// <summary>Gives the game's static state back its first values, as a new start of the player does.</summary>
        protected static void NewRun()
        {
            foreach (var type in typeof(Visitor).Assembly.GetTypes())
            {
                if (type.ContainsGenericParameters) continue;
                ResetStatics(type);
                for (var b = type.BaseType; b != null; b = b.BaseType)
                    if (b.IsGenericType && !b.ContainsGenericParameters) ResetStatics(b);
            }
            foreach (var type in typeof(Visitor).Assembly.GetTypes())
                if (!type.ContainsGenericParameters && type.TypeInitializer != null) type.TypeInitializer.Invoke(null, null);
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
