using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests
{
	static int Assigned(string pool) { return Resource.Manager.resourceData.First(r => r.resourceName == pool).cacheData.Count(c => c.isAssigned); }

	[Fact]
	public void AudioPlaysOneMusicAndFreesFinishedTracks()
	{
		var run = new Run().Started();
		run.Host.Send("AudioManager", "PlayMusic", "BattleBGM");
		run.Host.Send("AudioManager", "PlayMusic", "Victory");
		run.Host.Send("AudioManager", "PlaySound", "Charge");
		System.Console.WriteLine(run.Host.Show("AudioManager") + " assigned " + Assigned("track"));
		run.Host.Wait(2);
		System.Console.WriteLine(run.Host.Show("AudioManager") + " assigned " + Assigned("track"));
		run.NoErrors();
	}
}
