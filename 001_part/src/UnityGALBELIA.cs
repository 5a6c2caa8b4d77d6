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

	public virtual GALBELIAOperation GetDistCodeOperation( string language )
	{
		return null;
	}

	public virtual GALBELIAOperation VerifyCodeOperation( string code, string language )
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
			string[] at_info = SplitByLine( data );
			int at_count = at_info.Length / 7;
			AppCampInfoData[] ace_object = new AppCampInfoData[at_count];
			try {
				// a1 is recomputed after a0 increments, so each record starts at line a0*7.
				for( int a0 = 0, a1 = 0; a0 < at_count; ++a0, a1 = (a0*7) )
				{
					ace_object[a0] = new AppCampInfoData();
					ace_object[a0].campaignCode =  at_info [a1 +0]; // campaignCode
					ace_object[a0].campaignTitle = at_info [a1 +1]; // campaignTitle
					// A non-numeric or out-of-range flag throws, and the catch below discards
					// every record.
					ace_object[a0].useFlg =     int.Parse( at_info [a1 +2] ); // useFlg
					ace_object[a0].completeFlg =int.Parse( at_info [a1 +3] ); // completeFlg
					ace_object[a0].linkUrl =     at_info [a1 +4]; // linkUrl
					ace_object[a0].message =     at_info [a1 +5]; // message
					ace_object[a0].linkTarget =  at_info [a1 +6]; // linkTarget
				}
			}
			catch( Exception ) {
				// Parsing is all or nothing: any failure returns an empty array, never a partial
				// one.
				ace_object = new AppCampInfoData[0];
			}
			return ace_object;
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
			string[] at_info = SplitByLine( data );
			int at_count = at_info.Length / 5;
			AppCampaignData[] ace_object = new AppCampaignData[at_count];
			try {
				for( int a0 = 0, a1 = 0; a0 < at_count; ++a0, a1 = (a0*5) )
				{
					ace_object[a0] = new AppCampaignData();
					ace_object[a0].settingId =     int.Parse( at_info [a1 +0] ); // settingId
					ace_object[a0].settingItemId = int.Parse( at_info [a1 +1] ); // settingItemId
					ace_object[a0].codeUse =       at_info [a1 +2]; // codeUse
					ace_object[a0].rewardType =    at_info [a1 +3]; // rewardType
					ace_object[a0].rewardUnit =    at_info [a1 +4]; // rewardUnit
				}
			}
			catch( Exception ) {
				ace_object = new AppCampaignData[0];
			}
			return ace_object;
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
			string[] at_info = SplitByLine( data );
			int at_count = at_info.Length / 4;
			AppCampDistCdData[] ace_object = new AppCampDistCdData[at_count];
			try {
				for( int a0 = 0, a1 = 0; a0 < at_count; ++a0, a1 = (a0*4) )
				{
					ace_object[a0] = new AppCampDistCdData();
					ace_object[a0].distCd =    at_info [a1 +0]; // distCd
					ace_object[a0].createdDay =at_info [a1 +1]; // createdDay
					ace_object[a0].delFlg =    int.Parse( at_info [ a1+2] ); // delFlg
					ace_object[a0].updatedDay= at_info [a1 +3]; // updatedDay
				}
			}
			catch( Exception ) {
				ace_object = new AppCampDistCdData[0];
			}
			return ace_object;
		}
	}
}
