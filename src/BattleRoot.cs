using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The root of the Battle and Tutorial scenes.
/// </summary>
public class BattleRoot : MonoBehaviour
{
        /// <summary>
        /// The step backup of a battle in progress: replaying its steps from the same seed
        /// rebuilds the battle after a restart. A seed of -1 means no unfinished battle.
        /// </summary>
        public class StepData
        {
                public int m_seed = -1;
                public int m_stageID;
                public GameData m_gameData;
                // One recorded player action each, in the order they were made.
                public List<int[]> m_steps = new List<int[]>();
        }

        /// <summary>
        /// Deletes the step backup, so no battle is offered for recovery.
        /// </summary>
        public static void ClearBattleSteps()
        {
                string path = MainGameRoot.GetStepBackupPath();
                if(File.Exists(path))
                        File.Delete(path);
        }
}
