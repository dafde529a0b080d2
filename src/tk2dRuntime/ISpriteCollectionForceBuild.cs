/*
 * Lets a component report whether it uses a given sprite collection, and force that collection to
 * rebuild at build time.
 */
using UnityEngine;

namespace tk2dRuntime
{
	/// <summary>
	/// Interface defining methods to force a sprite collection rebuild, at build time
	/// </summary>
	public interface ISpriteCollectionForceBuild
	{
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		void ForceBuild();
	}
}
