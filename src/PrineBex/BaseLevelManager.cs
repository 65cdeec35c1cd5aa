/*
 * Abstract scene loader that remembers the last scene name it was asked to load. Subclasses supply
 * the actual loading and the return to the menu.
 */
namespace PrineBex
{
	public abstract class BaseLevelManager : EventDispatcher
	{
		private string _sceneName;

		public void LoadScene(string sceneName, object levelParam = null)
		{
			// The name is stored before the handler runs, so CurrentSceneName already shows the
			// new scene inside OnLoadHandle. RestartScene does nothing until a scene has been
			// loaded.
			_sceneName = sceneName;
			OnLoadHandle(sceneName, levelParam);
		}

		public void RestartScene(object levelParam = null)
		{
			if(string.IsNullOrEmpty(_sceneName))
			{
				return;
			}
			LoadScene(_sceneName, levelParam);
		}

		public void BackToMenu()
		{
			OnBackToMenu();
		}

		public string CurrentSceneName => _sceneName;

		protected abstract void OnLoadHandle(string sceneName, object levelParam = null);

		protected abstract void OnBackToMenu();
	}
}
