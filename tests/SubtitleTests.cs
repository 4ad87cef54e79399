using UnityEngine;
using Xunit;

public class SubtitleTests : GameTest {
	// The subtitle shows for 3 s, for textTimer seconds when that is set, and EndText clears it.
	[Fact]
	public void SubtitleShowsForItsTimeAndEndTextClearsIt() {
		StartMenu();
		GameObject gm = GameObject.Find("GameManager");
		gm.SendMessage("ChangeText", "A cold draught.");
		Engine.Frame();
		Assert.Contains("A cold draught.", Engine.Drawn);
		Engine.Run(2.9f);
		Assert.Contains("A cold draught.", Engine.Drawn);
		Engine.Run(0.2f);
		Assert.DoesNotContain("A cold draught.", Engine.Drawn);

		gm.SendMessage("ChangeText", "Footsteps.");
		gm.GetComponent<COD_TextManager>().textTimer = 10;
		Engine.Run(9.9f);
		Assert.Contains("Footsteps.", Engine.Drawn);
		gm.SendMessage("EndText");
		Engine.Frame();
		Assert.DoesNotContain("Footsteps.", Engine.Drawn);
		NoErrors();
	}
}
