/*
 * Holds an ordered list of key/value text fields and signs or verifies them with RSA through
 * DataCrypto. Seal writes the fields as "Key: Value" lines plus a signature line, and the
 * StreamReader constructor parses such text back. Signing and checking both run over BuildRawData,
 * so the field order and the secret must match on both sides.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.IO;

namespace com.daltedor.license
{
    public class SealedBlock
    {
        private class Field
        {
            public Field(string key, string val)
            {
                Key = key;
                Val = val;
            }

            public string Key;
            public string Val;
        }

        private ArrayList _fields = new ArrayList();
        private string _secret = "";
        private string _hashedData = "";

        public SealedBlock()
        {
        }

        public SealedBlock(StreamReader sr)
        {
            // The key group is greedy, so it runs to the last ": " in a line: "A: b: c" gives key
            // "A: b" and value "c". Lines without a match are skipped.
            Regex rxField = new Regex(@"(?<Key>[a-zA-Z].*): (?<Value>.*)");

            String line = sr.ReadLine();

            while (line != null)
            {
                Match m = rxField.Match(line);
                if (m.Success)
                {
                    string key = m.Groups["Key"].Value.ToString();
                    string val = m.Groups["Value"].Value.ToString();
                    
                    if (key == "Key")
                    {
                        // Keeps the text through the first '=' and drops the rest. If the value
                        // has no '=', IndexOf gives -1 and the stored signature becomes empty.
                        _hashedData = val.Substring(0, val.IndexOf('=') + 1);
                    }
                    else
                    {
                        _fields.Add(new Field(key, val));

                    }
                }
                line = sr.ReadLine();
            }
        }

        public string Secret
        {
            get { return _secret; }
            set { _secret = (value == null) ? "" : value; }
        }
        /// <summary>
        /// Reads or writes the first field with this key; setting a key that is not yet present
        /// appends it at the end.
        /// </summary>
        public string this[string key] {
            get
            {                
                for (int i = 0; i < _fields.Count; i++)
                {
                    if (((Field)_fields[i]).Key == key)
                        return ((Field)_fields[i]).Val;
                }
                return null;
            }
            set
            {
                for (int i = 0; i < _fields.Count; i++)
                {
                    if (((Field)_fields[i]).Key == key)
                    {
                        ((Field)_fields[i]).Val = value;
                        return;
                    }
                }
                _fields.Add(new Field(key, value));
            }
        }

        public string[] GetMultiValue(string key) {
            ArrayList alResult = new ArrayList(10);
            for (int i = 0; i < _fields.Count; i++)
            {
                if (((Field)_fields[i]).Key == key)
                {
                    alResult.Add(((Field)_fields[i]).Val);
                }
            }
            return (string[])alResult.ToArray(typeof(string));
        }

        /// <summary>
        /// Removes every field with this key and appends the new values at the end. This can
        /// reorder the fields and so change the data that gets signed.
        /// </summary>
        public void SetMultiValue(string key, string[] arrMultiVal)
        {
            ArrayList alResult = new ArrayList(10);
            for (int i = 0; i < _fields.Count; i++)
            {
                if (((Field)_fields[i]).Key != key)
                {
                    alResult.Add((_fields[i]));
                }
            }
            _fields = alResult;
            foreach (string val in arrMultiVal)
            {
                _fields.Add(new Field(key, val));
            }
        }

        /// <summary>
        /// Returns null when there are no fields or privateKey is null or empty. The text ends with
        /// the "Key:" line and no line break, and the signature covers BuildRawData, not this text.
        /// </summary>
        public string Seal(string privateKey)
        {
            string rc;

            if (_fields.Count == 0 || privateKey == null || privateKey == "")
                return null;

            rc = "";
            foreach (Field f in _fields)
            {
                rc += (String.Format("{0}: {1}\r\n", f.Key, f.Val));
            }

            _hashedData = "";
            DataCrypto kc = new DataCrypto();
            kc.PrivateKey = privateKey;
            _hashedData = kc.HashData(BuildRawData());

            rc += String.Format("Key: {0}", _hashedData);

            return rc;
        }

        /// <summary>
        /// Joins the values with single spaces after the secret and skips fields named "Key": an
        /// empty secret with values "x" and "y" gives "x y", and secret "s" gives "s x y".
        /// </summary>
        private string BuildRawData()
        {
            string rc = _secret;
            foreach (Field f in _fields)
            {
                if (f.Key != "Key")
                    rc += (rc == "" ? f.Val : " " + f.Val);
            }
            return rc;
        }

        /// <summary>
        /// Rebuilds the raw data from the current fields, so changing a field after parsing changes
        /// what is verified.
        /// </summary>
        public bool IsValid(string publicKey)
        {

            bool bValid = false;
            DataCrypto kc = new DataCrypto();
            kc.PublicKey = publicKey;
            bValid = kc.VerifyHashData(BuildRawData(), _hashedData);

            return bValid;

        }
    }
}
