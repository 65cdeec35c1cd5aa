/*
 * Pool that builds each T through its public parameterless constructor and does no teardown when
 * an instance is destroyed.
 */
using System;

namespace PrineBex
{
    public class ClassPool<T> : TemplatePool<T>
    {
        protected override T CreateInstance()
        {
            return Activator.CreateInstance<T>();
        }

        protected override void DestroyInstance(T com)
        {

        }
    }
}
