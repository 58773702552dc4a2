/*
 * GetLicense builds a PrinterDOCLicenseImpl from the static License.licenseID and licenseKey. If
 * construction throws, it rethrows only when allowExceptions is set; otherwise it returns null.
 */
using System;

namespace PrinterDOC
{
    /// <summary>
    /// TXTextControl.Windows.Forms.LicenseProvider implementation.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class PrinterDOCLicenseProvider : System.ComponentModel.LicenseProvider
    {
        public override System.ComponentModel.License GetLicense(System.ComponentModel.LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            System.ComponentModel.License l = null;

            try
            {
                // The constructor only copies the two values, so no key validation happens here;
                // checking waits until CheckFeature is called.
                l = new PrinterDOCLicenseImpl(License.licenseID, License.licenseKey);
            }
            catch (Exception exp)
            {
                if (allowExceptions)
                {
                    throw exp;
                }
            }

            return l;
        }
    }
}
