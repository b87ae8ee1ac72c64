using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// All entries are scheduled once, in Awake, so each delay counts from when this object loads.
    /// </summary>
    public class TimedObjectActivator : MonoBehaviour
    {
        public enum Action
        {
            Activate,
            Deactivate,
            Destroy,
            ReloadLevel,
            Call,
        }

        // this class determines what happens to an object
        [Serializable]
        public class Entry
        {
            public GameObject target; // the target object to act on
            public Action action; // the action that is performed on that object
            /// <summary>
            /// The delay is in seconds. WaitForSeconds counts scaled time, so pausing with
            /// timeScale 0 holds the coroutine actions.
            /// </summary>
            public float delay; // the time delay between Start() and performing the action
        }

        public Entries entries = new Entries();

        // Called on load - this is where all the funkyness happens.
        private void Awake()
        {
            // An empty array schedules nothing. Entries are handled in array order, but each one
            // waits on its own timer.
            foreach (Entry entry in entries.entries) // cycle through all entries
            {
                switch (entry.action) // and process them according to their actions
                {
                    case Action.Activate:
                        // Coroutines belong to this component. If its object is disabled or
                        // destroyed before the delay ends, the action never happens.
                        StartCoroutine(Activate(entry));
                        break;
                    case Action.Deactivate:
                        StartCoroutine(Deactivate(entry));
                        break;
                    case Action.Destroy:
                        // The engine keeps this timer even if this component goes away.
                        Destroy(entry.target, entry.delay); // destroy is handled internally by unity
                        break;
                    case Action.ReloadLevel:
                        StartCoroutine(ReloadLevel(entry));
                        break;
                }
            }
        }

        // this co-routine waits for the entry time delay and then activates the target object
        private IEnumerator Activate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(true);
        }

        // this co-routine waits for the entry time delay and then de-activates the target object
        private IEnumerator Deactivate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(false);
        }

        // this co-routine waits for the entry time delay and then reloads the current level
        private IEnumerator ReloadLevel(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            // This reloads the first loaded scene by name, and single-mode loading unloads every
            // other scene.
            SceneManager.LoadScene (SceneManager.GetSceneAt(0).name);
        }

        // this is a container class containing all the entries
        [Serializable]
        public class Entries
        {
            public Entry[] entries;
        }
    }
}
