using System;
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.map;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// Starts the stories of the map the player is on: its script (Data/Story/&lt;map resource
    /// id&gt;.xml, entries under the root, each with its actions) is read when the map is entered,
    /// its enter_scene story plays at once, and the others when their moment comes.
    /// </summary>
    public class StoryControl : BaseControl<StoryControl>
    {
        private readonly List<KeyValuePair<string, ScriptBaseEntry>> entries = new List<KeyValuePair<string, ScriptBaseEntry>>();
        private uint loadedResourceId;

        public StoryControl()
        {
            Singleton<MapMode>.Instance.dataUpdated += OnMapUpdated;
            Singleton<StoryMode>.Instance.dataUpdated += OnStoryUpdated;
        }

        /// <summary>
        /// Plays the first story of kind type whose condition param meets; false when none.
        /// </summary>
        public bool PlayStory(string type, object param, Action callback)
        {
            if (Singleton<StoryMode>.Instance.IsPlaying)
            {
                return false;
            }
            foreach (KeyValuePair<string, ScriptBaseEntry> pair in entries)
            {
                ScriptBaseEntry entry = pair.Value;
                if (pair.Key != type || (entry.once && entry.played) || !entry.Check(param))
                {
                    continue;
                }
                entry.played = true;
                Singleton<StoryMode>.Instance.Play(entry.actions, callback);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The player stands on tile pos of the map of resource mapResourceId.
        /// </summary>
        public bool PlayHeroArriveStory(uint mapResourceId, Vector2 pos, Action callback)
        {
            LoadStories(mapResourceId);
            return PlayStory("hero_arrive_area", pos, callback);
        }

        public bool MarryStart(Action callback)
        {
            bool started = PlayStory("marriage_start", null, callback);
            if (!started && callback != null)
            {
                callback();
            }
            return started;
        }

        private void OnMapUpdated(object sender, int code)
        {
            if (code != MapMode.UPDATE_CHANGE_SCENE)
            {
                return;
            }
            Singleton<StoryMode>.Instance.Stop();
            LoadStories(MapParser.Instance.MapResouceId);
            PlayStory("enter_scene", null, null);
        }

        private void OnStoryUpdated(object sender, int code)
        {
            if (code == Singleton<StoryMode>.Instance.FORCE_STOP_STORY)
            {
                Singleton<StoryMode>.Instance.Stop();
            }
        }

        private void LoadStories(uint mapResourceId)
        {
            if (mapResourceId == loadedResourceId)
            {
                return;
            }
            loadedResourceId = mapResourceId;
            entries.Clear();
            string path = Application.streamingAssetsPath + "/Data/Story/" + mapResourceId + ".xml";
            if (!File.Exists(path))
            {
                return;
            }
            XMLNode root = XMLParser.Parse(File.ReadAllText(path));
            XMLNodeList list = root.GetNodeList("story>0>entry");
            if (list == null)
            {
                return;
            }
            foreach (XMLNode node in list)
            {
                string type = node.GetValue("@type");
                ScriptBaseEntry entry = StoryFactory.GetEntry(type);
                if (entry != null)
                {
                    entry.ParseNode(node);
                    entries.Add(new KeyValuePair<string, ScriptBaseEntry>(type, entry));
                }
            }
        }
    }
}
