using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Pal3_StoryEditor;
using Xunit;

public class Tests
{
	// Battle 8 is SCE\m09.sce with its slots from 7021+4, four bytes apart.
	string scene=Path.Combine(Application.StartupPath,"SCE","m09.sce");
	byte[] before=new byte[8000];
	Form3 form;

	public Tests()
	{
		// Record c has the key c+1,0; the first four are named, and 3 shares its name with 1.
		byte[] monsters=new byte[5020+852*162];
		string[] names={"树妖","蛇妖","狼妖","蛇妖"};
		for(int c=0;c!=162;c++)
			monsters[4420+852*c]=(byte)(c+1);
		for(int c=0;c!=names.Length;c++)
			Encoding.GetEncoding("GB2312").GetBytes(names[c]).CopyTo(monsters,5020+852*c);
		Directory.CreateDirectory(Path.Combine(Application.StartupPath,"MOD"));
		File.WriteAllBytes(Path.Combine(Application.StartupPath,"MOD","monster.dat"),monsters);
		for(int i=0;i!=before.Length;i++)
			before[i]=(byte)(i%251);
		// shui 1, huo 4, feng matches none, lei 3, tu 2, zhong none.
		byte[] keys={1,0,4,0,0x99,0x99,3,0,2,0,0,0};
		for(int i=0;i!=6;i++)
		{
			before[7025+4*i]=keys[2*i];
			before[7026+4*i]=keys[2*i+1];
		}
		Directory.CreateDirectory(Path.GetDirectoryName(scene));
		File.WriteAllBytes(scene,before);
		form=new Form3();
		form.comboBox1.SelectedIndex=8;
	}

	[Fact]
	public void OpensBattle()
	{
		Assert.Equal(new[]{"树妖","蛇妖","无","狼妖","蛇妖","无"},form.slot.Select(s=>s.Text));
	}

	[Fact]
	public void SavesPickedSlotsOnly()
	{
		form.slot[0].SelectedIndex=2;
		form.slot[4].SelectedIndex=0;
		form.Show();
		form.button1.PerformClick();
		byte[] after=(byte[])before.Clone();
		after[7025]=3;
		after[7041]=1;
		Assert.Equal(after,File.ReadAllBytes(scene));
	}
}
