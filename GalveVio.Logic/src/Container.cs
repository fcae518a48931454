/*
 * Holds one global Unity container; SetUnityContainer must run before anything resolves services
 * from it.
 */
using Unity;

namespace GalveVio.Logic
{
	public static class Container
	{
		public static UnityContainer UnityContainer{ get; private set; }

		public static void SetUnityContainer(UnityContainer container)
		{
			UnityContainer = container;
		}
	}
}
