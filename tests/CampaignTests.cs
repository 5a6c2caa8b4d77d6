// Campaign codes: AndroidGALBELIA against the campaign SDK stand-in, and the parsers of the SDK's answers.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class CampaignTests
{
	[Fact]
	public void OperationsCallTheSdkOnceLaunchedAndFinishAFrameLater()
	{
		Host.Reset();
		// A fresh process: the SDK is not launched yet.
		typeof(UnityGALBELIA).Assembly.GetType("AndroidGALBELIA").GetField("launchGALBELIA", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		TextWriter stdout = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try {
			UnityGALBELIA.Create();
			UnityGALBELIA sdk = UnityGALBELIA.Create();
			GALBELIAOperation[] ops = { sdk.GetInfoOperation(UnityGALBELIA.INFO_TYPE_APP_CAMPAIGN_INFO), sdk.GetDistCodeOperation("U1"), sdk.VerifyCodeOperation("U1", "S2") };
			Assert.All(ops, op => Assert.False(op.isDone));
			Host.Frame();
			Assert.All(ops, op => Assert.True(op.isDone));
		} finally {
			Console.SetOut(stdout);
		}
		Assert.Equal(new[] { "com.evvator.a.a.a()", "com.evvator.a.b new b()", "com.evvator.a.b b(6)", "com.evvator.a.b new b()", "com.evvator.a.b c(U1)",
			"com.evvator.a.b new b()", "com.evvator.a.b d(U1, S2)" }, log.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
		// The finalizers of both instances, the second with no class to dispose, must not end the process.
		GC.Collect();
		GC.WaitForPendingFinalizers();
	}

	[Fact]
	public void ParseMakesRecordsOfLinesAndNoneForABadNumber()
	{
		UnityGALBELIA.AppCampInfoData[] info = UnityGALBELIA.AppCampInfoData.Parse("C1\nT1\n1\n0\nhttp://a\nM1\n_blank\nC2\nT2\n0\n1\nhttp://b\nM2\n_self\n");
		Assert.Equal(2, info.Length);
		Assert.Equal(new object[] { "C2", "T2", 0, 1, "http://b", "M2", "_self" },
			new object[] { info[1].campaignCode, info[1].campaignTitle, info[1].useFlg, info[1].completeFlg, info[1].linkUrl, info[1].message, info[1].linkTarget });
		UnityGALBELIA.AppCampaignData c = UnityGALBELIA.AppCampaignData.Parse("3\n4\nonce\nitem\n10")[0];
		Assert.Equal(new object[] { 3, 4, "once", "item", "10" }, new object[] { c.settingId, c.settingItemId, c.codeUse, c.rewardType, c.rewardUnit });
		UnityGALBELIA.AppCampDistCdData d = UnityGALBELIA.AppCampDistCdData.Parse("D1\n2014-01-01\n1\n2014-01-02")[0];
		Assert.Equal(new object[] { "D1", "2014-01-01", 1, "2014-01-02" }, new object[] { d.distCd, d.createdDay, d.delFlg, d.updatedDay });
		// One bad number drops every record, the good ones before it too.
		Assert.Empty(UnityGALBELIA.AppCampInfoData.Parse("C1\nT1\n1\n0\nu\nm\nt\nC2\nT2\nx\n1\nu\nm\nt"));
		Assert.Empty(UnityGALBELIA.AppCampaignData.Parse("3\nx\nonce\nitem\n10"));
		Assert.Empty(UnityGALBELIA.AppCampDistCdData.Parse("D1\n2014-01-01\n\n2014-01-02"));
	}
}
