/*
 * Holds the license data checked at run time: the license key, user name, trial flag, product id
 * and name, and a checksum. The checksum is computed once in the constructor, and the getters
 * return the stored values.
 */
namespace Devart.Common
{
	using System.Data.Common;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Resources;

	internal class RuntimeLicense: License
	{
		private string m_licenseKey;
		private string m_sHashKey;
		private string m_licenseHashKey;

		bool m_showSoftLicenseForm;
		internal int		ProductId;
		internal string	ProductName;

		public RuntimeLicense(string licenseKey, string userName, bool isTrial, int productId, string productName)
		{
			// An empty key is stored as null, so LicenseKey reports "" and null the same way.
			if(licenseKey == "")
				m_licenseKey = null;
			else
				m_licenseKey = licenseKey;

			// m_sHashKey holds the plain user name, and GetUserName returns it unchanged.
			m_sHashKey = userName;
			m_showSoftLicenseForm = isTrial;
			ProductId = productId;
			ProductName = productName;
			// The value is computed from productId and productName at construction and cached;
			// GetChecksum returns this cached string.
			m_licenseHashKey = LicenseChecker.b().b(productId, productName);
		}

		public override void Dispose() { }

		public override string LicenseKey
		{
			get { return m_licenseKey; }
		}

		public string GetUserName()
		{
			return m_sHashKey;
		}

		public string GetChecksum()
		{
			return m_licenseHashKey;
		}

		public bool GetIsTrial()
		{
			return m_showSoftLicenseForm;
		}
	}
}
