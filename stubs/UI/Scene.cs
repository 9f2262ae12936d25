// Stand-in for Sce.PlayStation.HighLevel.UI.Scene: a root widget, a design size and OnUpdate.
namespace Sce.PlayStation.HighLevel.UI
{
	public class Scene
	{
		public Widget RootWidget { get; } = new Widget();
		public float DesignWidth { get; set; }
		public float DesignHeight { get; set; }

		protected virtual void OnUpdate(float elapsedTime)
		{
		}

		internal void Update(float elapsedTime)
		{
			OnUpdate(elapsedTime);
			RootWidget.UpdateTree(elapsedTime);
		}
	}
}
