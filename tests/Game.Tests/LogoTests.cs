using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The Logo scene, driven through the host: the two logos, their fades one after the other, the
/// opening movie and the load of GamePlay.
/// </summary>
public class LogoTests : IDisposable
{
	private const string GOOGLE = "[Textures/img/img_logo-google]";
	// The studio's logo, Logo.cs's second texture (its name is left to the code).
	private const string STUDIO = "[Textures/img/img_logo-t";

	private readonly string dataPath = Path.Combine(Path.GetTempPath(), "logo-tests-" + Guid.NewGuid().ToString("N"));

	public void Dispose()
	{
		if (Directory.Exists(dataPath))
		{
			Directory.Delete(dataPath, true);
		}
	}

	/// The alpha of the draw line holding that texture, or -1 when it is not drawn.
	private static float Alpha(string show, string texture)
	{
		foreach (string line in show.Split('\n'))
		{
			if (!line.Contains(texture))
			{
				continue;
			}
			int at = line.IndexOf("alpha=", StringComparison.Ordinal);
			if (at < 0)
			{
				return 1f;
			}
			string number = line.Substring(at + 6).Split(' ')[0].Trim();
			return float.Parse(number, CultureInfo.InvariantCulture);
		}
		return -1f;
	}

	[Fact]
	public void LogosFadeOneAfterTheOtherThenTheMoviePlaysAndGamePlayLoads()
	{
		Host host = new Host("127.0.0.1", 1, dataPath);

		string show = host.Do("show");
		Assert.Equal(1f, Alpha(show, GOOGLE));
		Assert.Equal(1f, Alpha(show, STUDIO));

		// Sample every 0.1 s until the logos are no longer drawn (the movie step).
		List<float> google = new List<float>();
		List<float> studio = new List<float>();
		string output = string.Empty;
		for (int i = 0; i < 60 && !output.Contains("[device] movie"); i++)
		{
			output += host.Do("wait 0.1");
			show = host.Do("show");
			google.Add(Alpha(show, GOOGLE));
			studio.Add(Alpha(show, STUDIO));
		}

		Assert.Contains("[device] movie title.mp4", output);
		float seconds = google.Count * 0.1f;
		Assert.InRange(seconds, 3.8f, 4.6f);

		// The google logo, drawn on top, fades first while the other stays opaque.
		int googleFadeStart = google.FindIndex(a => a >= 0f && a < 1f);
		int googleGone = google.FindIndex(a => a == 0f);
		Assert.InRange(googleFadeStart * 0.1f, 1.4f, 1.8f);
		Assert.InRange(googleGone * 0.1f, 1.8f, 2.3f);
		Assert.All(studio.GetRange(0, googleGone), a => Assert.Equal(1f, a));

		// Then the studio logo fades, over half a second, about 2 s later.
		int studioFadeStart = studio.FindIndex(a => a >= 0f && a < 1f);
		Assert.InRange((studioFadeStart - googleGone) * 0.1f, 1.4f, 1.8f);
		Assert.True(google.GetRange(googleGone, studioFadeStart - googleGone).TrueForAll(a => a == 0f));

		// The movie ends at once and the GamePlay scene is asked for.
		output += host.Do("wait 0.5");
		int movie = output.IndexOf("[device] movie", StringComparison.Ordinal);
		int gamePlay = output.IndexOf("[scene] GamePlay", StringComparison.Ordinal);
		Assert.True(gamePlay > movie, output);
	}

	[Fact]
	public void WithTheOpeningVideoOffGamePlayLoadsWithoutAMovie()
	{
		Application.persistentDataPath = dataPath;
		PlayerPrefs.SetInt("option-opening-video", 0);
		PlayerPrefs.Save();

		Host host = new Host("127.0.0.1", 1, dataPath);
		string output = host.Do("wait 5");

		Assert.DoesNotContain("[device] movie", output);
		Assert.Contains("[scene] GamePlay", output);
	}
}
