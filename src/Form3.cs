using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
namespace Pal3_StoryEditor
{
	public class Form3 : Form
	{
		// The monster table: 162 records 852 bytes apart, key bytes at 4420+852*c, name at 5020+852*c.
		public static byte[] monsters;
		public ComboBox comboBox1=new ComboBox();
		// The six slots in the order Combat reads them: shui, huo, feng, lei, tu, zhong.
		public ComboBox[] slot=new ComboBox[6];
		public Button button1=new Button();
		Combat combat;
		
		public Form3()
		{
			monsters=File.ReadAllBytes(Application.StartupPath+"\\MOD\\monster.dat");
			Text="Combat";
			ClientSize=new Size(200,260);
			comboBox1.DropDownStyle=ComboBoxStyle.DropDownList;
			for(int i=0;i!=39;i++)
			{
				comboBox1.Items.Add(i);
			}
			comboBox1.SetBounds(40,10,150,20);
			comboBox1.SelectedIndexChanged+=Open;
			Controls.Add(comboBox1);
			string[] label={"水","火","风","雷","土","中"};
			for(int i=0;i!=6;i++)
			{
				Label l=new Label();
				l.Text=label[i];
				l.SetBounds(10,43+30*i,30,20);
				slot[i]=new ComboBox();
				slot[i].SetBounds(40,40+30*i,150,20);
				Controls.Add(l);
				Controls.Add(slot[i]);
			}
			button1.Text="保存";
			button1.Enabled=false;
			button1.SetBounds(40,222,150,25);
			button1.Click+=Save;
			Controls.Add(button1);
		}
		
		void Open(object sender,EventArgs e)
		{
			combat=new Combat(comboBox1.SelectedIndex);
			string[] names=new string[162];
			for(int c=0;c!=162;c++)
			{
				names[c]=combat.name(5020+852*c,monsters);
			}
			string[] found={combat.shui,combat.huo,combat.feng,combat.lei,combat.tu,combat.zhong};
			for(int i=0;i!=6;i++)
			{
				slot[i].Items.Clear();
				slot[i].Items.AddRange(names);
				// Select the record whose keys the slot holds, the first as in GetMonster, so that
				// saving an unchanged slot writes its own bytes back even where two names are alike.
				int k=-1;
				for(int c=161;c>=0;c--)
				{
					if(combat.bt[combat.Location+4+4*i]==monsters[4420+852*c]&&combat.bt[combat.Location+5+4*i]==monsters[4421+852*c])
					{
						k=c;
					}
				}
				if(k<0)
				{
					slot[i].Text=found[i];
				}
				else
				{
					slot[i].SelectedIndex=k;
				}
			}
			button1.Enabled=true;
		}
		
		void Save(object sender,EventArgs e)
		{
			for(int i=0;i!=6;i++)
			{
				int c=slot[i].SelectedIndex;
				if(c>=0)
				{
					combat.bt[combat.Location+4+4*i]=monsters[4420+852*c];
					combat.bt[combat.Location+5+4*i]=monsters[4421+852*c];
				}
			}
			combat.save();
		}
	}
}
