/*
 * Holds integer codes for the ad platform account's region and an enum for the state of the
 * privacy-info request.
 */
namespace Polymer 
{
	/// <summary>
	/// UP constant.
	/// </summary>
	public class UPConstant
	{
		//下面是账户类型
		public const int SDKZONE_FOREIGN 	= 0;		// 完全海外版，这个类型的平台账户默认注册版本为海外；
		public const int SDKZONE_CHINA 		= 1;		// 完全国内版，这个类型的平台账户默认注册版本为国内
		public const int SDKZONE_AUTO 		= 2;		// 多版本支持，这个类型的平台账户默认注册版本为准确识别的版本，这种账户目前主要是新海外；

		/// <summary>
		/// The explicit values pin each member to a fixed number, so reordering the members does
		/// not change their codes.
		/// </summary>
		public enum UPAccessPrivacyInfoStatusEnum 
		{
			UPAccessPrivacyInfoStatusUnkown =0,//Not get kUPError_NoDeveloper error, and not real privacy info request
			UPAccessPrivacyInfoStatusAccepted =1,//accepted privacy info, and real privacy info request can send
			UPAccessPrivacyInfoStatusDefined =2,//Getting error code for kUPError_NoDeveloper.
			UPAccessPrivacyInfoStatusFailed =3,//Mean failed to get privacy info file, error about access the url
		}
	}
}
