using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void RifleTapShowsNext () {
		Play.Start("Menu");
		Play.Do("tap gunPanel");
		Assert.Equal("L115 A3", GameObject.Find("GunName").GetComponent<GUIText>().text);
	}
}
