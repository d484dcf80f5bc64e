using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// Events and announcements. JSON: a list of ActivityField.
/// </summary>
public static class DB_Activity
{
        static List<ActivityField> s_activityList = new List<ActivityField>();

        /// <summary>
        /// Loads from a file, decrypting first when decode is set. Returns the text parsed, or an
        /// empty string if the file is missing.
        /// </summary>
        public static string InitializeDB(string path, bool decode = false)
        {
                UninitializeDB();
                if(!File.Exists(path))
                        return string.Empty;

                string text = File.ReadAllText(path);
                if(decode)
                        text = DataPackage.DeCryptData(text);
                Load(text);
                return text;
        }

        public static void InitializeDB()
        {
                UninitializeDB();

                // Load file from Assets//Resources//Data//ActivityData.json
                TextAsset rawData = Resources.Load("Data/ActivityData") as TextAsset;
                if(rawData != null)
                        Load(rawData.text);
        }

        static void Load(string text)
        {
                List<ActivityField> list = JsonConvert.DeserializeObject<List<ActivityField>>(text);
                if(list != null)
                        s_activityList = list;
        }

        public static void UninitializeDB()
        {
                s_activityList = new List<ActivityField>();
        }

        /// <summary>
        /// The activities of the type whose window holds the time, in table order. Never null.
        /// </summary>
        public static List<ActivityField> GetActiveActivities(DateTime utc, ActivityField.ActivityType type)
        {
                List<ActivityField> output = new List<ActivityField>();
                foreach(ActivityField field in s_activityList)
                {
                        if(field.m_type == type && field.m_beginTime <= utc && utc < field.m_endTime)
                                output.Add(field);
                }
                return output;
        }
}
