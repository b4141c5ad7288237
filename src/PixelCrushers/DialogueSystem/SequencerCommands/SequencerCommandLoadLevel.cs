/*
 * Sequencer command that loads the level named by its first parameter. It hands the load to a
 * LevelManager in the scene if there is one, handles persistent data itself if not, and stops at
 * the end of Start.
 */
using UnityEngine;

namespace PixelCrushers.DialogueSystem.SequencerCommands {
	/// <summary>
	/// Sequencer command: LoadLevel(levelName)
	/// </summary>
	public class SequencerCommandLoadLevel : SequencerCommand {

		public void Start() {
			string levelName = GetParameter(0);
			// An empty or missing name only logs a warning, and the command still stops.
			if (string.IsNullOrEmpty(levelName)) {
				if (DialogueDebug.LogWarnings) Debug.LogWarning(string.Format("{0}: Sequencer: LoadLevel() level name is an empty string", DialogueDebug.Prefix));
			} else {
				if (DialogueDebug.LogInfo) Debug.Log(string.Format("{0}: Sequencer: LoadLevel({1})", DialogueDebug.Prefix, levelName));
				var levelManager = Object.FindObjectOfType(typeof(LevelManager)) as LevelManager;
				if (levelManager != null) {
					levelManager.LoadLevel(levelName);
				} else {
					// Without a LevelManager, state is recorded and the unload announced before
					// the level changes, then Apply runs after LoadLevel.
					PersistentDataManager.Record();
					PersistentDataManager.LevelWillBeUnloaded();
					Application.LoadLevel(levelName);
					PersistentDataManager.Apply();
				}
			}
			Stop();
		}

	}

}
