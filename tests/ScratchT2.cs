using System.IO;
using Xunit;
public class JobScratchT2 : PlayerTest
{
	[Fact]
	public void Dump()
	{
		string s = Run("seconds 3", "show", "click MainMenuPlayButton", "show", "click ShipStoreStartButton", "show", "click WorldSelectionStartButton", "seconds 1", "show");
		File.WriteAllText("/tmp/t2play/dump.txt", s);
	}
}
