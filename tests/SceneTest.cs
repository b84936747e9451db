using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-ins hold static state and the tests read what they print.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Plays the host: collects what is printed and takes the test's objects out of the scene.
    public abstract class SceneTest : IDisposable
    {
        private List<GameObject> m_objects = new List<GameObject>();
        private StringWriter m_output = new StringWriter();

        protected SceneTest()
        {
            Console.SetOut(m_output);
        }

        protected string Output
        {
            get { return m_output.ToString(); }
        }

        protected GameObject Make(string name)
        {
            var gameObject = new GameObject(name);
            m_objects.Add(gameObject);
            return gameObject;
        }

        public void Dispose()
        {
            foreach (var gameObject in m_objects)
            {
                GameObject.DestroyImmediate(gameObject);
            }
        }
    }
}
