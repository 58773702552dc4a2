/*
 * PrinterDOCLicenseImpl is a ComponentModel.License that holds an id and a key and can test the
 * key for feature flags. Check removes dashes and splits the key into fixed-position groups. It
 * verifies a character-sum checksum against the first group, optionally matches the id and serial
 * groups, and reads the feature bits from the last group. DecodeUint turns each group into a
 * number, and CheckFeature turns any failure into false.
 */
using System;

namespace PrinterDOC
{
    [System.Flags()]
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum Features : uint
    {
        /// <summary>
        /// Check casts the decoded last group directly to this type, so set bits other than 0x01
        /// pass through with no name.
        /// </summary>
        PrintDOC = 0x01,
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    class PrinterDOCLicenseImpl : System.ComponentModel.License
    {
        private uint id = 0;
        private string key = "";

        public override void Dispose()
        {
            key = "";
            id = 0;
        }

        /// <summary>
        /// This returns the shared static key, not the key field given to the constructor.
        /// </summary>
        public override string LicenseKey
        {
            get
            {
                return License.licenseKey;
            }
        }

        public PrinterDOCLicenseImpl()
        {
        }

        public PrinterDOCLicenseImpl(uint id, string key)
            : this()
        {
            this.id = id;
            this.key = key;
        }

        private static Features Check(string licenseKey, uint id, uint free)
        {
            try
            {
                // After the dashes are removed, the layout is: characters 0–3 hold the checksum,
                // 4–7 the id, 8–11 the serial and 12–19 the features. A key shorter than 20
                // characters makes Substring throw, which ends as "Invalid license key".
                string licenseString = licenseKey.Replace("-", "");

                string checkString = licenseString.Substring(12, 8);
                string serialString = licenseString.Substring(8, 4);
                string idString = licenseString.Substring(4, 4);
                string totalString = idString + serialString + checkString;

                // Adds the UTF-16 code values of the 16 characters from the id, serial and check
                // groups; for example, "0000" contributes 4 × 48 = 192. The total must equal the
                // decoded first group.
                int check = 0;
                foreach (char c in totalString)
                {
                    check += (int)c;
                }

                string productCodeString = licenseString.Substring(0, 4);
                if ((int)DecodeUint(productCodeString) != check)
                {
                    throw new System.Exception();
                }

                // An id of 0 skips the id comparison; the free check below works the same way for
                // the serial group.
                if (id == 0)
                {
                }
                else
                {
                    if (DecodeUint(idString) != id)
                    {
                        throw new System.Exception();
                    }
                }

                if (free == 0)
                {
                }
                else
                {
                    if (DecodeUint(serialString) != free)
                    {
                        throw new System.Exception();
                    }
                }

                Features features = (Features)DecodeUint(checkString);

                return features;
            }
            catch
            {
                // Every failure, including substring and parse errors, is replaced by this one
                // generic exception.
                throw new System.Exception("Invalid license key");
            }
        }

        private static uint DecodeUint(string str)
        {
            string input = str.Replace("-", "");

            string hexInput = "";
            foreach (char c in input)
            {
                // Any character above 'F', including lowercase a–f, becomes '0', so "0G1z" becomes
                // "0010", which is 16. A character below 'F' that is not a hex digit makes
                // uint.Parse throw.
                if (c > 'F')
                {
                    hexInput += "0";
                }
                else
                {
                    hexInput += c;
                }
            }

            return uint.Parse(hexInput, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal bool CheckFeature(Features f)
        {
            bool checkFeature = false;

            try
            {
                // Passing 0 skips the serial check. The result is true only when every bit of f is
                // present in the decoded features.
                checkFeature = (Check(key, id, 0) & f) == f;
            }
            catch
            {                        
            }

            return checkFeature;
        }
    }
}
