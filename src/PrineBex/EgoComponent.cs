/*
 * Unity component lookups run against the bound asset's transform, so every one of them needs
 * SetAsset to have run first. The path overloads resolve a child with Transform.Find, where a path
 * such as "Panel/Button" descends by name. When no child matches, they return null or default
 * instead of throwing.
 */
using System;
using UnityEngine;

namespace PrineBex
{
    public class EgoComponent : EgoLogic
    {
        public T GetComponent<T>()
        {
            return transform.GetComponent<T>();
        }
        public Component GetComponent(Type type)
        {
            return transform.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return transform.GetComponents<T>();
        }

        public Component[] GetComponents(Type type)
        {
            return transform.GetComponents(type);
        }


        public T GetComponent<T>(string path)
        {
            Transform child = transform.Find(path);
            if (child == null)
            {
                return default(T);
            }
            return child.GetComponent<T>();
        }
        public Component GetComponent(string path, Type type)
        {
            Transform child = transform.Find(path);
            if (child == null)
            {
                return null;
            }
            return child.GetComponent(type);
        }

        public Component GetComponent(string path, string type)
        {
            Transform child = transform.Find(path);
            if (child == null)
            {
                return null;
            }
            // Looks up the component by its type name string, as Unity's GetComponent(string)
            // does.
            return child.GetComponent(type);
        }

        public Transform GetChild(string path)
        {
            return transform.Find(path);
        }

    }
}
