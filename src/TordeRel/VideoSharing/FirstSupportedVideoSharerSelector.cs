using UnityEngine;

namespace TordeRel.VideoSharing
{
	/// <summary>
	/// Picks the first sharer on its GameObject whose platform is supported, else the last one.
	/// </summary>
	public class FirstSupportedVideoSharerSelector : VideoSharerSelector
	{
		public override IVideoSharer GetVideoSharer()
		{
			IVideoSharer lastVideoSharer = null;
			foreach (IVideoSharer videoSharer in GetComponents<IVideoSharer>())
			{
				if (videoSharer is VideoSharer)
				{
					continue;
				}
				if (videoSharer.isSupportedPlatform)
				{
					return videoSharer;
				}
				lastVideoSharer = videoSharer;
			}
			return lastVideoSharer;
		}
	}
}
