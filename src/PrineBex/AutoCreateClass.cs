/*
 * Runs class generation through a process object chosen in the inspector. The per-node variable,
 * method and binding hooks all pass straight to that process, and OnCreateStart gives the process
 * this component as its owner before any node is handled.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using System.Linq;
using System.Reflection;

namespace PrineBex
{
    public class AutoCreateClass : BaseAutoCreateClass
    {
        public string folderPath = "Assets/Game/Scripts/";
        public string templatePath = "Assets/PrineBex/Framework/Scripts/Modules/AutoCreateClassTool/Templates/EgoUITemplate.txt";
        public BaseAutoClassProcess processType;

        private string TemplateName
        {
            get
            {
                if (string.IsNullOrEmpty(templatePath) == false)
                {
                    return new FileInfo(templatePath).Name;
                }
                return "";
            }
        }

        public BaseAutoClassProcess Process => processType;

        /// <summary>
        /// Returns every concrete, non-generic subclass of BaseAutoClassProcess found in that
        /// class's own assembly, such as SimpleAutoProcess and EgoComponentAutoProcess.
        /// </summary>
        public IEnumerable<Type> GetFilteredTypeList()
        {
            return typeof(BaseAutoClassProcess).Assembly.GetTypes()
                .Where(x => !x.IsAbstract)  // Excludes BaseClass
                .Where(x => !x.IsGenericTypeDefinition) // Excludes C1<>
                .Where(x => typeof(BaseAutoClassProcess).IsAssignableFrom(x)); // Excludes classes not inheriting from BaseClass
        }

        protected override void OnCreateStart()
        {
            base.OnCreateStart();
            // processType must be assigned before generation starts. Init has to run before the
            // generate hooks, because the process's helper methods call back through Owner.
            Process.Init(this);
        }

        protected override string OnGenerateVariable(ClassNodeData nodeData)
        {
            return Process.OnGenerateVariable(nodeData);
        }

        protected override string OnGenerateMethod(ClassNodeData nodeData)
        {
            return Process.OnGenerateMethod(nodeData);
        }

        protected override string OnGenerateBinding(ClassNodeData nodeData)
        {
            return Process.OnGenerateBinding(nodeData);
        }
    }
}
