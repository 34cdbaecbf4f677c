/*
 * Holds five string values (status, license, hash, expiry and version) and persists them through
 * ISerializable under key names that the read, write and delete methods also use as prefixes. A
 * caller passes a key name, and each method acts on the first field whose key that name starts
 * with, testing license, status, hash, expiry and version in that order. Byte arrays are stored as
 * Base64 text that ReadBinary decodes, and dates are stored as day-month-year text that ReadDate
 * parses.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;

namespace FMRTE_Core.LicenseManager
{
    [Serializable]
    internal class FilesystemRegistry : ISerializable
    {
        #region Contructors

        /// <summary>
        /// Every field starts as an empty string, which ReadBinary and ReadDate treat as no value.
        /// </summary>
        internal FilesystemRegistry()
        {
            Status = String.Empty;
            License = String.Empty;
            Hash = String.Empty;
            ExpireDate = String.Empty;
            FMRTEVersion = String.Empty;

        }

        protected FilesystemRegistry(SerializationInfo info, StreamingContext context)
        {
            Status = info.GetString(StringResolver.ResolveString(982732715));
            License = info.GetString(StringResolver.ResolveString(982732728));
            Hash = info.GetString(StringResolver.ResolveString(982732742));
            ExpireDate = info.GetString(StringResolver.ResolveString(982732753));
            // The version entry can be missing from serialized data; GetString then throws, and
            // the field falls back to empty instead of failing the whole load.
            try
            {
                FMRTEVersion = info.GetString(StringResolver.ResolveString(982732770));
            }
            catch (Exception)
            {
                FMRTEVersion = String.Empty;
            }

        }

        #endregion

        #region Properties

        internal string Status { get; set; }
        internal string License { get; set; }
        internal string Hash { get; set; }
        internal string ExpireDate { get; set; }

        internal string FMRTEVersion { get; set; }

        #endregion
        #region Implementation of ISerializable

        public void GetObjectData (SerializationInfo info, StreamingContext context) {
            info.AddValue(StringResolver.ResolveString(982732715), Status);
            info.AddValue(StringResolver.ResolveString(982732728), License);
            info.AddValue(StringResolver.ResolveString(982732742), Hash);
            info.AddValue(StringResolver.ResolveString(982732753), ExpireDate);
            info.AddValue(StringResolver.ResolveString(982732770), FMRTEVersion);
        }

        #endregion

        /// <summary>
        /// Only a name that begins with the hash key returns a value, and it is the raw stored
        /// text; any other name returns null.
        /// </summary>
        internal String Read(String param)
        {
            if (param.StartsWith(StringResolver.ResolveString(982732742)))
            {
                return Hash;
            }
            else
            {
                return null;
            }
        }
        internal byte[] ReadBinary(String keyname)
        {
            // An empty field counts as absent and yields null, while a non-empty field that is not
            // valid Base64 makes FromBase64String throw FormatException.
            if (keyname.StartsWith(StringResolver.ResolveString(982732728)) && !String.IsNullOrEmpty(License))
            {
                return Convert.FromBase64String(License);
            }
            else if (keyname.StartsWith(StringResolver.ResolveString(982732715)) && !String.IsNullOrEmpty(Status))
            {
                return Convert.FromBase64String(Status);
            }
            else if (keyname.StartsWith(StringResolver.ResolveString(982732742)) && !String.IsNullOrEmpty(Hash))
            {
                return Convert.FromBase64String(Hash);
            }
            else if (keyname.StartsWith(StringResolver.ResolveString(982732753)) && !String.IsNullOrEmpty(ExpireDate))
            {
                return Convert.FromBase64String(ExpireDate);
            }
            else if (keyname.StartsWith(StringResolver.ResolveString(982732770)) && !String.IsNullOrEmpty(FMRTEVersion))
            {
                return Convert.FromBase64String(FMRTEVersion);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Decodes two layers: ReadBinary turns the stored Base64 into bytes, those bytes are read
        /// as text in the system default encoding, and that text is decoded from Base64 again and
        /// read as text.
        /// </summary>
        internal String ReadBase64(String keyname)
        {
            byte[] binArray = ReadBinary(keyname);
            String base64Text = Encoding.Default.GetString(binArray);

            return Encoding.Default.GetString(Convert.FromBase64String(base64Text));
        }

        internal DateTime? ReadDate(String param) {
            if (param.StartsWith(StringResolver.ResolveString(982732753)) && !String.IsNullOrEmpty(ExpireDate)) {
                // Any parse failure, including a culture name the system rejects, is caught and
                // returns null.
                try {
                    // Parsing uses a fixed culture rather than the machine's, so how day and month
                    // order are read does not depend on local settings; AssumeLocal treats text
                    // without a zone as local time.
                    IFormatProvider culture = new CultureInfo(StringResolver.ResolveString(982732789), true);
                    DateTime expireDate = System.DateTime.Parse(ExpireDate, culture, System.Globalization.DateTimeStyles.AssumeLocal);
                    return expireDate;
                } catch {
                    return null;
                }
            } else {
                return null;
            }
        }

        internal Boolean Write(String keyname, object val)
        {
            // Null is the only input that returns false; a name that matches no key still returns
            // true and stores nothing.
            if( val == null) {return false;}

            if (val is String) {
                String prm = (String) val;

                if (keyname.StartsWith(StringResolver.ResolveString(982732728))) {
                    License = prm;
                } else if (keyname.StartsWith(StringResolver.ResolveString(982732715))) {
                    Status = (string)prm;
                } else if (keyname.StartsWith(StringResolver.ResolveString(982732742))) {
                    Hash = (string)prm;
                } else if (keyname.StartsWith(StringResolver.ResolveString(982732753))) {
                    ExpireDate = (String)prm;
                } else if (keyname.StartsWith(StringResolver.ResolveString(982732770))) {
                    FMRTEVersion = (String)prm;
                }
            } else if ( val is DateTime) { //Dates
                // A DateTime is stored only under the expiry key; for any other name it is ignored
                // and the call still returns true.
                if (keyname.StartsWith(StringResolver.ResolveString(982732753))) {
                    DateTime expireDate = (DateTime)val;
                    // The numbers are written without zero padding, as day, separator, month,
                    // separator and year, and ReadDate must parse that form back.
                    ExpireDate = expireDate.Day + StringResolver.ResolveString(982740993) + expireDate.Month + StringResolver.ResolveString(982740993) + expireDate.Year;
                }
            } else { //byte[]
                // Any value that is neither a string nor a DateTime is cast to byte[], so values
                // of other types throw InvalidCastException here.
                Byte[] prm = (Byte[])val;

                if (keyname.StartsWith(StringResolver.ResolveString(982732728))) {
                    // The bytes are stored as Base64 so that ReadBinary's decode returns the same
                    // bytes.
                    License = Convert.ToBase64String(prm);
                } else if (keyname.StartsWith(StringResolver.ResolveString(982732715))) {
                    Status = Convert.ToBase64String(prm);
                } else if (keyname.StartsWith(StringResolver.ResolveString(982732742))) {
                    Hash = Convert.ToBase64String(prm);
                } else if (keyname.StartsWith(StringResolver.ResolveString(982732753))) {
                    ExpireDate = Convert.ToBase64String(prm);
                } else if (keyname.StartsWith(StringResolver.ResolveString(982732770))) {
                    FMRTEVersion = Convert.ToBase64String(prm);
                }
            }
            return true;
        }

        internal void DeleteKey(String keyname)
        {
            // Clearing sets the field to empty rather than null, which ReadBinary and ReadDate
            // treat as no value.
            if (keyname.StartsWith(StringResolver.ResolveString(982732728)))
            {
                License = String.Empty;
            }
            else if (keyname.StartsWith(StringResolver.ResolveString(982732715)))
            {
                Status = String.Empty;
            }
            else if (keyname.StartsWith(StringResolver.ResolveString(982732742)))
            {
                Hash = String.Empty;
            }
            else if (keyname.StartsWith(StringResolver.ResolveString(982732753)))
            {
                ExpireDate = String.Empty;
            }
            else if (keyname.StartsWith(StringResolver.ResolveString(982732770)))
            {
                FMRTEVersion = String.Empty;
            }
        }
    }
}
