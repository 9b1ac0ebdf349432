/*
 * Wraps a 64-bit profile id in LiveID and loads a LiveProfile by username, checking the stored
 * password before returning it. Login needs an open MySqlConnection, and it reads only the first
 * matching row.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;

namespace AlneRa
{
    public struct LiveID
    {
        long id;

        public static implicit operator Int64(LiveID id)
        {
            return id.id;
        }

        /// <summary>
        /// Lets Login assign a long read from the database straight to the LiveID property.
        /// </summary>
        public static implicit operator LiveID(Int64 val)
        {
            return new LiveID { id = val };
        }

    }
    public class LiveProfile
    {

        public string Username { get; private set; }
        public LiveID LiveID { get; private set; }
        public Boolean Online { get; private set; }
        public List<LiveID> Friends { get; private set; }

        internal LiveProfile() { }

        static internal LiveProfile Login(MySqlConnection connection, string username,string password)
        {
            using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM LiveProfile WHERE Username=@username", connection))
            {
                cmd.Parameters.AddWithValue("@username", username);
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    var enc = new System.Text.ASCIIEncoding();
                    // The stored password is a byte array decoded as ASCII, and a missing row or a
                    // mismatch both throw the same exception.
                    if (!reader.Read() || enc.GetString((byte[])reader["password"]) != password) {
                        throw new Exception("Unknown username/password");
                    }
                    // Online and Friends are not set here, so they stay false and null.
                    return new LiveProfile
                    {
                        LiveID = (long)reader["LiveID"],
                        Username = (string)reader["Username"]
                    };
                }
            }
        }
    }
}
