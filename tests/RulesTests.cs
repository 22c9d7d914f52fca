using System.Linq;
using UnityEngine;
using Xunit;

public class TeamRulesTests : TestGame {
	[Fact]
	public void TeamDecoderDecodesTeamsWithColoursAndCosts() {
		TeamDecoder decoder = Resources.FindObjectsOfTypeAll(typeof(TeamDecoder)).Cast<TeamDecoder>().First();
		team red = decoder.teamList.First(t => t.teamName == "TEAM RED");
		Assert.Equal("100", red.teamCost);
		Assert.Equal(new Color32(0xf6, 0x40, 0x56, 0xff), (Color32)red.stripes1Colour);
		Assert.Contains(decoder.teamList, t => t.teamCost == "500");
	}
}
