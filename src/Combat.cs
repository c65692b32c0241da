/*
 * Loads a scene file chosen by index into a byte buffer, reads six monster key pairs from a fixed
 * slot block in it, and turns each pair into a display name by searching the monster records in
 * Form3.monsters. The constructor does all the loading and lookups, and sets the six name fields
 * once. Callers edit bt in place, then call save to write the buffer back over the same file from
 * its start.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
namespace Pal3_StoryEditor
{
	public class Combat
	{
		
		/// <summary>
		/// Offset of the slot block within bt, taken from Locations.
		/// </summary>
		public int Location;
		string Path;
		/// <summary>
		/// Holds the whole scene file; bytes past the end of the file stay zero.
		/// </summary>
		public byte[] bt=new byte[288000];
		public string shui;
		public string huo;
		public string feng;
		public string tu;
		public string lei;
		public string zhong;
		FileInfo fi;
		
		/// <summary>
		/// Decodes a string that starts at offset a and ends at a zero pair. It reads two bytes at
		/// a time and converts each pair on its own as GB2312, so every character must be two
		/// bytes. It stops at the first pair where both bytes are zero, so a leading 00 00 gives an
		/// empty string.
		/// </summary>
		public string name(int a,byte[] bt)
		{
			byte c=0;
			byte d=0;
			
			int i=0;
			string text="";
			c=bt[a];
			d=bt[a+1];
			
			while(c!=0x00||d!=0x00)
			{
				i=i+1;
				byte[] pair={c,d};
				text=text+Encoding.GetEncoding("GB2312").GetString(pair);
				c=bt[a+i*2];
				d=bt[a+1+i*2];
			}
			return text;
		}
		
		/// <summary>
		/// Writes bt from offset 0 for exactly the file's current length. The file size never
		/// changes, and any bytes of bt past that length are not written.
		/// </summary>
		public void save()
		{
			fi= new FileInfo(Path);
			
			
			FileStream fs=new FileStream(Path,FileMode.Open);
			fs.Seek(0,SeekOrigin.Begin);
			
			fs.Write(bt,0,System.Convert.ToInt32(fi.Length));
			
			
			fs.Close();
		}
		
		/// <summary>
		/// Scans 162 records for one whose two key bytes equal a and b. The first match wins, and
		/// "无" is returned when nothing matches.
		/// </summary>
		public string GetMonster(int a,int b)
		{
			string name="无";
			int c=0;
			for(;c!=162;c++)
			{
				if(a==Form3.monsters[4420+852*c]&&b==Form3.monsters[4421+852*c])
				{
					// Records in Form3.monsters are 852 bytes apart, with the two key bytes at 4420 and
					// the name 600 bytes further on. For c=1 the key is at 5272 and the name at
					// 5872.
					name=this.name(5020+852*c,Form3.monsters);
					break;
				}
				
				
			}
			
			return name;
		}
		
		/// <summary>
		/// Locations and Paths are parallel: index selects both the slot-block offset and its scene file, 39
		/// entries each.
		/// </summary>
		static int[] Locations={3495,16687,17388,23407,23856,9544,101621,7697,7021,18023,8660,13771,19042,19754,51154,51307,51770,54748,65660,65708,65756,28683,
			8762,10357,5512,8775,5820,6062,21700,28981,29200,6158,11049,11129,8290,102957,103416,104059,12173};
		static string[] Paths={Application.StartupPath+"\\MOD\\scene\\m02\\m02.sce",Application.StartupPath+"\\MOD\\scene\\Q02\\Q02.sce",Application.StartupPath+"\\MOD\\scene\\Q02\\Q02.sce",Application.StartupPath+"\\MOD\\scene\\Q02\\Q02.sce",Application.StartupPath+"\\MOD\\scene\\Q02\\Q02.sce",
			Application.StartupPath+"\\MOD\\scene\\m03\\m03.sce",Application.StartupPath+"\\MOD\\scene\\Q01\\Q01.sce",Application.StartupPath+"\\MOD\\scene\\m08\\m08.sce",Application.StartupPath+"\\SCE\\m09.sce",Application.StartupPath+"\\MOD\\scene\\Q07\\Q07.sce",
			Application.StartupPath+"\\SCE\\m10.sce",Application.StartupPath+"\\MOD\\scene\\m10\\m10.sce",Application.StartupPath+"\\MOD\\scene\\m10\\m10.sce",Application.StartupPath+"\\MOD\\scene\\m10\\m10.sce",
			Application.StartupPath+"\\MOD\\scene\\Q05\\Q05.sce",Application.StartupPath+"\\MOD\\scene\\Q05\\Q05.sce",Application.StartupPath+"\\MOD\\scene\\Q05\\Q05.sce",
			Application.StartupPath+"\\MOD\\scene\\Q09\\Q09.sce",Application.StartupPath+"\\MOD\\scene\\Q09\\Q09.sce",Application.StartupPath+"\\MOD\\scene\\Q09\\Q09.sce",Application.StartupPath+"\\MOD\\scene\\Q09\\Q09.sce",
			Application.StartupPath+"\\MOD\\scene\\m15\\m15.sce",Application.StartupPath+"\\MOD\\scene\\m16\\m16.sce",Application.StartupPath+"\\MOD\\scene\\m17\\m17.sce",Application.StartupPath+"\\MOD\\scene\\m19\\m19.sce",
			Application.StartupPath+"\\MOD\\scene\\m20\\m20.sce",Application.StartupPath+"\\MOD\\scene\\m21\\m21.sce",Application.StartupPath+"\\MOD\\scene\\m21\\m21.sce",Application.StartupPath+"\\MOD\\scene\\m22\\m22.sce",
			Application.StartupPath+"\\MOD\\scene\\m22\\m22.sce",Application.StartupPath+"\\MOD\\scene\\m22\\m22.sce",Application.StartupPath+"\\MOD\\scene\\m23\\m23.sce",Application.StartupPath+"\\MOD\\scene\\m23\\m23.sce",
			Application.StartupPath+"\\MOD\\scene\\m23\\m23.sce",Application.StartupPath+"\\MOD\\scene\\m24\\m24.sce",Application.StartupPath+"\\MOD\\scene\\Q08\\Q08.sce",Application.StartupPath+"\\MOD\\scene\\Q08\\Q08.sce",
			Application.StartupPath+"\\MOD\\scene\\Q08\\Q08.sce",Application.StartupPath+"\\MOD\\scene\\m25\\m25.sce"};
		
		public Combat(int index)
		{
			
			Location=Locations[index];
			Path=Paths[index];
			
			FileStream fs=new FileStream(Path,FileMode.Open);
			fs.Seek(0,SeekOrigin.Begin);
			fs.Read(bt,0,bt.Length);
			fs.Close();
			
			// The six key pairs sit 4 bytes apart, starting at Location+4. For Location 3495 the
			// first pair is at 3499 and 3500, and the last at 3519 and 3520.
			int a=bt[Location+4];
			int b=bt[Location+5];
			int c=bt[Location+8];
			int d=bt[Location+9];
			int e=bt[Location+12];
			int f=bt[Location+13];
			int g=bt[Location+16];
			int h=bt[Location+17];
			int i=bt[Location+20];
			int j=bt[Location+21];
			int k=bt[Location+24];
			int l=bt[Location+25];
			
			shui=GetMonster(a,b);
			huo=GetMonster(c,d);
			feng=GetMonster(e,f);
			// The fourth pair goes to lei and the fifth to tu, which is not the order the fields
			// are declared in.
			lei=GetMonster(g,h);
			tu=GetMonster(i,j);
			zhong=GetMonster(k,l);
		}
		
		
		
	}
}
