/*
 * Two static text helpers: one turns a YouTube link into an autoplaying embed URL, the other swaps
 * each Vietnamese accented character for its plain letter.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace GarbeRel.Models
{
	public static class UtilsModel
	{
		public static string GetYouTubeVideoID(string lnk)
		{
			if (lnk.Contains("youtube.com") || lnk.Contains("youtu.be"))
			{
				Regex rx = new Regex("youtu(?:\\.be|be\\.com)/(?:.*v(?:/|=)|(?:.*/)?)([a-zA-Z0-9-_]+)");
				Match m = rx.Match(lnk);
				if (m.Success)
				{
                    return "//www.youtube.com/embed/" + m.Groups[1].Value + "?autoplay=1";
				}
				else
					return lnk;
			}
			else
				return lnk;
		}

        public static String ConvertVN(String chucodau)
        {
            int i;
            int s;
            char[] arrChar = ("áàảãạâấầẩẫậăắằẳẵặđéèẻẽẹêếềểễệíìỉĩịóòỏõọôốồổỗộơớờởỡợúùủũụưứừửữựýỳỷỹỵÁÀẢÃẠÂẤẦẨẪẬĂẮẰẲẴẶĐÉÈẺẼẸÊẾỀỂỄỆ" + "ÍÌỈĨỊÓÒỎÕỌÔỐỒỔỖỘƠỚỜỞỠỢÚÙỦŨỤƯỨỪỬỮỰÝỲỶỸỴ").ToCharArray();
            // Each pass replaces every copy of one accented character, so the loop ends; s picks
            // the same position in the plain-letter string.
            while ((i = chucodau.IndexOfAny(arrChar)) != -1)
            {
                s = ("áàảãạâấầẩẫậăắằẳẵặđéèẻẽẹêếềểễệíìỉĩịóòỏõọôốồổỗộơớờởỡợúùủũụưứừửữựýỳỷỹỵÁÀẢÃẠÂẤẦẨẪẬĂẮẰẲẴẶĐÉÈẺẼẸÊẾỀỂỄỆ" + "ÍÌỈĨỊÓÒỎÕỌÔỐỒỔỖỘƠỚỜỞỠỢÚÙỦŨỤƯỨỪỬỮỰÝỲỶỸỴ").IndexOf(chucodau[i]);
                chucodau = chucodau.Replace(chucodau[i], ("aaaaaaaaaaaaaaaaadeeeeeeeeeeeiiiiiooooooooooooooooouuuuuuuuuuuyyyyy" + "AAAAAAAAAAAAAAAAADEEEEEEEEEEEIIIIIOOOOOOOOOOOOOOOOOUUUUUUUUUUUYYYYY")[s]);
            }
            return chucodau;
        }
	}
}
