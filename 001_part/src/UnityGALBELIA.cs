using UnityEngine;
using System;

/// <summary>
/// Unity plugin class for calling Android GALBELIA APIs.
/// </summary>
public class UnityGALBELIA
{
	/// <summary>GetInfo type: Campaign information.</summary>
	public const int INFO_TYPE_APP_CAMPAIGN = 0;

	/// <summary>GetInfo type: GALBELIA.campaignInfo REST API.</summary>
	public const int INFO_TYPE_APP_CAMPAIGN_INFO = 6;

	/// <summary>GetInfo type: GALBELIA.distributionCode REST API.</summary>
	public const int INFO_TYPE_APP_CAMPAIGN_DISTCD = 9;

	/// <summary>GetDistCode type: GALBELIA.distributionCode REST API.</summary>
	public const int DIST_CD_TYPE_APP_CAMPAIGN_DISTCD = 0;

	/// <summary>GetDistCode type: GALBELIA.distributionCodeSetting.event REST API.</summary>
	public const int DIST_CD_TYPE_APP_CAMPAIGN_EVENT  = 1;

	/// <summary>GetDistCode type: GALBELIA.distributionCodeSetting.referral REST API.</summary>
	public const int DIST_CD_TYPE_APP_CAMPAIGN_REFERRAL = 2;

	/// <summary>GetDistCode type: GALBELIA.distributionCodeSetting.purchase REST API.</summary>
	public const int DIST_CD_TYPE_APP_CAMPAIGN_PURCHASE = 3;

	/// <summary>VerifyCode type: GALBELIA.campaignCode.confirm REST API.</summary>
	public const int VERIFY_TYPE_APP_CAMPAIGN = 1;

	/// <summary>VerifyCode type.</summary>
	public const int VERIFY_TYPE_APP_CAMPAIGN_USE = 4;

	/// <summary>VerifyCode type: GALBELIA.campaignCode.confirm.all REST API.</summary>
	public const int VERIFY_TYPE_APP_CAMPAIGN_ALL = 5;

	/// <summary>VerifyCode type.</summary>
	public const int VERIFY_TYPE_APP_CAMPAIGN_STATUS = 6;

	/// <summary>VerifyCode type: GALBELIA.campaignCode.usedByUser REST API.</summary>
	public const int VERIFY_TYPE_APP_CAMPAIGN_USED_BY_USER = 9;

	/// <summary>VerifyCode type: GALBELIA.campaignCode.remain REST API.</summary>
	public const int VERIFY_TYPE_APP_CAMPAIGN_REMAIN = 10;

	/// <summary>VerifyCode type: GALBELIA.apply REST API.</summary>
	public const int VERIFY_TYPE_APP_CAMPAIGN_DISTCD = 0;

	/// <summary>VerifyCode type: GALBELIA.resultMessage REST API.</summary>
	public const int VERIFY_TYPE_APP_CAMPAIGN_MESSAGE = 1;

	/// <summary>
	/// Instances come only from Create or from a subclass.
	/// </summary>
	protected UnityGALBELIA()
	{
	}

	/// <summary>
	/// Null or empty input gives an empty array. Only '\n' splits, so a '\r' before it stays at the
	/// end of each line.
	/// </summary>
	private static string[] SplitByLine( string s )
	{
		return !String.IsNullOrEmpty( s ) ? s.Split( '\n' ) : new string[0];
	}

	/// <summary>
	/// Always returns the Android implementation.
	/// </summary>
	public static UnityGALBELIA Create()
	{
		return new AndroidGALBELIA();
	}

	/// <summary>
	/// Base versions return null, so a caller gets no operation unless a subclass overrides them.
	/// </summary>
	public virtual GALBELIAOperation GetInfoOperation( int type = UnityGALBELIA.INFO_TYPE_APP_CAMPAIGN )
	{
		return null;
	}

	public virtual GALBELIAOperation GetDistCodeOperation( string uniqueCode )
	{
		return null;
	}

	public virtual GALBELIAOperation VerifyCodeOperation( string uniqueCode, string serialcode )
	{
		return null;
	}

	public class AppCampInfoData
	{
		public string campaignCode;
		public string campaignTitle;
		public int useFlg;
		public int completeFlg;
		public string linkUrl;
		public string message;
		public string linkTarget;

		/// <summary>
		/// Each record is 7 consecutive lines. Extra lines at the end are ignored, so 15 lines give
		/// 2 records, and 7 lines plus a trailing newline (8 entries) give 1.
		/// </summary>
		public static AppCampInfoData[] Parse( string data )
		{
			string[] lines = SplitByLine( data );
			int count = lines.Length / 7;
			AppCampInfoData[] result = new AppCampInfoData[count];
			try {
				// line is recomputed after i increments, so each record starts at line i*7.
				for( int i = 0, line = 0; i < count; ++i, line = (i*7) )
				{
					result[i] = new AppCampInfoData();
					result[i].campaignCode =  lines [line +0]; // campaignCode
					result[i].campaignTitle = lines [line +1]; // campaignTitle
					// A non-numeric or out-of-range flag throws, and the catch below discards
					// every record.
					result[i].useFlg =     int.Parse( lines [line +2] ); // useFlg
					result[i].completeFlg =int.Parse( lines [line +3] ); // completeFlg
					result[i].linkUrl =     lines [line +4]; // linkUrl
					result[i].message =     lines [line +5]; // message
					result[i].linkTarget =  lines [line +6]; // linkTarget
				}
			}
			catch( Exception ) {
				// Parsing is all or nothing: any failure returns an empty array, never a partial
				// one.
				result = new AppCampInfoData[0];
			}
			return result;
		}
	}

	public class AppCampaignData
	{
		public int settingId;
		public int settingItemId;
		public string codeUse;
		public string rewardType;
		public string rewardUnit;

		/// <summary>
		/// Each record is 5 lines, so 11 lines give 2 records and the last line is ignored. Any
		/// failed int.Parse returns an empty array.
		/// </summary>
		public static AppCampaignData[] Parse( string data )
		{
			string[] lines = SplitByLine( data );
			int count = lines.Length / 5;
			AppCampaignData[] result = new AppCampaignData[count];
			try {
				for( int i = 0, line = 0; i < count; ++i, line = (i*5) )
				{
					result[i] = new AppCampaignData();
					result[i].settingId =     int.Parse( lines [line +0] ); // settingId
					result[i].settingItemId = int.Parse( lines [line +1] ); // settingItemId
					result[i].codeUse =       lines [line +2]; // codeUse
					result[i].rewardType =    lines [line +3]; // rewardType
					result[i].rewardUnit =    lines [line +4]; // rewardUnit
				}
			}
			catch( Exception ) {
				result = new AppCampaignData[0];
			}
			return result;
		}
	}

	public class AppCampDistCdData
	{
		public string distCd;
		public string createdDay;
		public int delFlg;
		public string updatedDay;

		/// <summary>
		/// Each record is 4 lines, so 9 lines give 2 records. A non-numeric delFlg returns an empty
		/// array.
		/// </summary>
		public static AppCampDistCdData[] Parse( string data )
		{
			string[] lines = SplitByLine( data );
			int count = lines.Length / 4;
			AppCampDistCdData[] result = new AppCampDistCdData[count];
			try {
				for( int i = 0, line = 0; i < count; ++i, line = (i*4) )
				{
					result[i] = new AppCampDistCdData();
					result[i].distCd =    lines [line +0]; // distCd
					result[i].createdDay =lines [line +1]; // createdDay
					result[i].delFlg =    int.Parse( lines [ line+2] ); // delFlg
					result[i].updatedDay= lines [line +3]; // updatedDay
				}
			}
			catch( Exception ) {
				result = new AppCampDistCdData[0];
			}
			return result;
		}
	}
}
