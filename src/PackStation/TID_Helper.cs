using System;
using System.Collections.Generic;
using System.Linq;


namespace PackStation
{
	/// <summary>
	/// Helper class for operations against TIDs
	/// </summary>
	public static class TID_Helper
	{
		// Some modern standardized TID header values
		public const uint MONZA_4D_TID_HEADER = 0xE280_1100;
		public const uint MONZA_4E_TID_HEADER = 0xE280_110C;
		public const uint MONZA_4QT_TID_HEADER = 0xE280_1105;
		public const uint MONZA_4i_TID_HEADER = 0xE280_1114;
		public const uint MONZA_5_TID_HEADER = 0xE280_1130;
		public const uint MONZA_R6_TID_HEADER = 0xE280_1160;
		public const uint MONZA_R6P_TID_HEADER = 0xE280_1170;
		public const uint MONZA_S6C_TID_HEADER = 0xE280_1171;

		public const uint HIGGS3_TID_HEADER = 0xE200_3412;
		public const uint HIGGS4_TID_HEADER = 0xE200_3414;
		public const uint HIGGSEC_TID_HEADER = 0x0000_E200;
		public const uint HIGGS9_TID_HEADER = 0xE280_3821;

		public const uint NXP_G2XL_TID_HEADER = 0xE200_6003;
		public const uint NXP_G2XM_TID_HEADER = 0xE200_6004;
		public const uint NXP_G2iL_TID_HEADER = 0xE200_6806;
		public const uint NXP_G2iLPLUS_TID_HEADER = 0xE200_6807;
		public const uint NXP_G2iM_TID_HEADER = 0xE200_680A;
		public const uint NXP_G2iMPLUS_TID_HEADER = 0xE200_680B;
		public const uint NXP_UCODE7_TID_HEADER = 0xE280_6810;
		public const uint NXP_UCODE7m_TID_HEADER = 0xE280_6811;
		public const uint NXP_UCODE7_NEW_TID_HEADER = 0xE280_6890;
		public const uint NXP_UCODE7m_NEW_TID_HEADER = 0xE280_6891;
		public const uint NXP_UCODE7xm_TID_HEADER = 0xE2C0_6D12;
		public const uint NXP_UCODE7xm1k_TID_HEADER = 0xE280_6D12;
		public const uint NXP_UCODE7xm2k_TID_HEADER = 0xE280_6F12;
		public const uint NXP_UCODE7xmPlus_OLD_TID_HEADER = 0xE2C0_6D92;
		public const uint NXP_UCODE7xmPlus_TID_HEADER = 0xE280_6D92;
		public const uint NXP_UCODE8_TID_HEADER = 0xE280_6894;
		public const uint NXP_UCODE8m_TID_HEADER = 0xE280_6994;

		/// <summary>
		/// Checks if the TID matches one of the 32 bit standard headers
		/// </summary>
		/// <param name="TID">TID data</param>
		/// <returns>true if TID matches 32 bit standard headers</returns>
		public static bool Is32WordTID(List<UInt16> TID)
		{
			// Fewer than two words cannot form a header, so null and short lists are simply not
			// matched.
			if ((TID == null) || (TID.Count < 2))
			{
				return false;
			}
			// The two words form the header, high word first: 0xE280 and 0x1105 give 0xE2801105,
			// the Monza 4QT value. The shift runs in int, so the result goes negative when the top
			// bit is set; the cast keeps the bits only in an unchecked context.
			UInt32 header = (UInt32)(TID[0] << 16) + TID[1];
			switch (header)
			{
				case MONZA_4D_TID_HEADER:
				case MONZA_4E_TID_HEADER:
				case MONZA_4QT_TID_HEADER:
				case MONZA_4i_TID_HEADER:
				case MONZA_5_TID_HEADER:
				case MONZA_R6_TID_HEADER:
				case MONZA_R6P_TID_HEADER:
				case MONZA_S6C_TID_HEADER:

				case HIGGS3_TID_HEADER:
				case HIGGS4_TID_HEADER:
				case HIGGSEC_TID_HEADER:
				case HIGGS9_TID_HEADER:

				case NXP_G2XL_TID_HEADER:
				case NXP_G2XM_TID_HEADER:
				case NXP_G2iL_TID_HEADER:
				case NXP_G2iLPLUS_TID_HEADER:
				case NXP_G2iM_TID_HEADER:
				case NXP_G2iMPLUS_TID_HEADER:
				case NXP_UCODE7_TID_HEADER:
				case NXP_UCODE7m_TID_HEADER:
				case NXP_UCODE7_NEW_TID_HEADER:
				case NXP_UCODE7m_NEW_TID_HEADER:
				case NXP_UCODE7xm_TID_HEADER:
				case NXP_UCODE7xm1k_TID_HEADER:
				case NXP_UCODE7xm2k_TID_HEADER:
				case NXP_UCODE7xmPlus_OLD_TID_HEADER:
				case NXP_UCODE7xmPlus_TID_HEADER:
				case NXP_UCODE8_TID_HEADER:
				case NXP_UCODE8m_TID_HEADER:
				{
					return true;
				}
				default:
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Checks if  the TID matches one of the 64 bit standard headers
		/// </summary>
		/// <param name="TID">TID data</param>
		/// <returns>true if TID matches 64 bit standard headers</returns>
		public static bool Is8WordTID(List<UInt16> TID)
		{
			if ((TID == null) || (TID.Count < 2))
			{
				return false;
			}
			UInt32 header = (UInt32)(TID[0] << 16) + TID[1];
			switch (header)
			{
				// Only these two headers count here, and both are also in the Is32WordTID set.
				case HIGGS3_TID_HEADER:
				case HIGGS4_TID_HEADER:
				{
					return true;
				}
				default:
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Verifies the serialized array of TID words.
		/// Checks that the array contains one of the valid TID headers plus
		/// a minimum of attributes.
		/// </summary>
		/// <param name="TID">sequence of words making up the serialized TID</param>
		/// <returns>true if TID is valid</returns>
		public static bool VerifySerializedTID(UInt16[] TID)
		{
			/* at least one serialized TID for header and length AND one data word */
			if ((TID == null) || (TID.Length < 3))
			{
				return false;
			}
			// Copying into a list lets both overloads share one length table; the length check
			// above spares the copy for short input.
			List<ushort> t = new List<ushort>();
			t.AddRange(TID);
			return VerifySerializedTID(t);
		}

		/// <summary>
		/// Verifies the serialized array of TID words.
		/// Checks that the array contains one of the valid TID headers plus
		/// a minimum of attributes.
		/// </summary>
		/// <param name="TID">sequence of words making up the serialized TID</param>
		/// <returns>true if TID is valid</returns>
		public static bool VerifySerializedTID(List<ushort> TID)
		{
			/* at least one serialized TID for header and length AND one data word */
			if ((TID == null) || (TID.Count < 3))
			{
				return false;
			}
			
			Int32 Expectedlen;
			// The header is built as in Is32WordTID. Each expected length below counts every word
			// including the two header words, so a Monza 4D TID must hold exactly 7 words.
			UInt32 header = (UInt32)(TID[0] << 16) + TID[1];

			/* calculate the expected total length */

			switch (header)
			{
				case MONZA_4D_TID_HEADER:
				case MONZA_4E_TID_HEADER:
				case MONZA_4QT_TID_HEADER:
				case MONZA_4i_TID_HEADER:
				case MONZA_5_TID_HEADER:
				case MONZA_R6_TID_HEADER:
				{
					Expectedlen = 7;
					break;
				}
				case MONZA_R6P_TID_HEADER:
				case MONZA_S6C_TID_HEADER:
				{
					Expectedlen = 11;
					break;
				}

				case HIGGS3_TID_HEADER:
				{
					Expectedlen = 5;
					break;
				}
				case HIGGS4_TID_HEADER:
				case HIGGSEC_TID_HEADER:
				case HIGGS9_TID_HEADER:
				{
					Expectedlen = 3;
					break;
				}

				case NXP_G2XL_TID_HEADER:
				case NXP_G2XM_TID_HEADER:
				case NXP_G2iL_TID_HEADER:
				case NXP_G2iLPLUS_TID_HEADER:
				case NXP_G2iM_TID_HEADER:
				case NXP_G2iMPLUS_TID_HEADER:
				{
					Expectedlen = 9;
					break;
				}
				case NXP_UCODE7_TID_HEADER:
				case NXP_UCODE7m_TID_HEADER:
				case NXP_UCODE7_NEW_TID_HEADER:
				case NXP_UCODE7m_NEW_TID_HEADER:
				{
					Expectedlen = 9;
					break;
				}
				case NXP_UCODE7xm_TID_HEADER:
				case NXP_UCODE7xm1k_TID_HEADER:
				case NXP_UCODE7xm2k_TID_HEADER:
				case NXP_UCODE7xmPlus_OLD_TID_HEADER:
				case NXP_UCODE7xmPlus_TID_HEADER:
				{
					Expectedlen = 11;
					break;
				}
				case NXP_UCODE8_TID_HEADER:
				case NXP_UCODE8m_TID_HEADER:
				{
					Expectedlen = 10;
					break;
				}

				default:
				{
					// An unlisted header is accepted when the list holds exactly three words, the
					// minimum the guard above lets through.
					Expectedlen = 3;
					break;
				}
			}

			// Longer input is rejected as well as shorter; trailing words are never ignored.
			if (TID.Count != Expectedlen)
			{
				return false;
			}
			return true;
		}
	}
}
