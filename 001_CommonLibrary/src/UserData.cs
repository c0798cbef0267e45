/*
 * Holds one process-wide profile of the signed-in player, created once in the static constructor
 * and reached only through Instance, because the instance constructor is private. Callers set the
 * fields one by one, read isLoggedIn and isFBLogin to judge login state, reset everything with
 * clearData, and dump the values with toString. The properties are plain get/set pairs with no
 * validation or locking.
 */
using System.Collections.Generic;
using System.Text;

namespace CommonLibrary
{
    public class UserData
    {
        private static readonly UserData instance;

        /// <summary>
        /// The static constructor runs once before Instance is first read, so every caller gets the
        /// same object.
        /// </summary>
        static UserData()
        {
            instance = new UserData();
        }

        UserData()
        {
        }

        public static UserData Instance
        {
            get
            {
                return instance;
            }
        }

        private long _playerID = 0;
        public long playerID
        {
            get {  return _playerID;  }
            set {  _playerID = value; }
        }

        private long _appScopedFbUserID = 0;
        public long appScopedFbUserID 
        {
            get {  return _appScopedFbUserID;  }
            set {  _appScopedFbUserID = value; }
        }
        public bool isFBLogin
        {
            // This is true only when the app-scoped id is above 1000. The initial 0 and the -1
            // that clearData sets both read as no Facebook login.
            get { return (appScopedFbUserID > 1000); }
        }

        public bool isLoggedIn
        {
            // The user counts as logged out only when email is "na" or empty and playerID is zero
            // or below. Anything else, or a Facebook login, counts as logged in. For example,
            // after clearData the email is "na", playerID is 0 and the Facebook id is -1, so the
            // result is false. Setting playerID to 5 alone makes it true.
            get { return ((email.CompareTo("na") == 0 || email.Length <= 0) && playerID <= 0) == false || isFBLogin; }
        }

        private string _fbBusinessToken = "";
        public string fbBusinessToken 
        {
            get {  return _fbBusinessToken;  }
            set {  _fbBusinessToken = value; }
        }

        private string _firstName = "";
        public string firstName 
        {
            get {  return _firstName;  }
            set {  _firstName = value; }
        }

        private string _lastName = "";
        public string lastName
        {
            get {  return _lastName;  }
            set {  _lastName = value; }
        }
        private string _email = "";
        public string email
        {
            get {  return _email;  }
            set {  _email = value; }
        }

        private double _timezone = 0;
        public double timezone 
        {
            get {  return _timezone;  }
            set {  _timezone = value; }
        }

        private string _gender = "";
        public string gender
        {
            get {  return _gender;  }
            set {  _gender = value; }
        }

        private string _link = "";
        public string link 
        {
            get {  return _link;  }
            set {  _link = value; }
        }
        private string _locale = "";
        public string locale
        {
            get {  return _locale;  }
            set {  _locale = value; }
        }

        private int _loginChannel = 0;
        public int loginChannel 
        {
            get {  return _loginChannel;  }
            set {  _loginChannel = value; }
        }

        private List<long> _requestedUsers = new List<long>();
        public List<long> requestedUsers 
        {
            get {  return _requestedUsers;  }
            // The setter swaps the list reference, so clearData later empties whichever list was
            // assigned last.
            set {  _requestedUsers = value; }
        }

        private int _loginCount = 0;
        public int loginCount
        {
            get { return _loginCount; }
            set { _loginCount = value; }
        }

        /// <summary>
        /// This resets the profile to logged-out values. Strings become "na" rather than the empty
        /// strings the fields start with, and the Facebook id becomes -1. The list is cleared in
        /// place, so anyone holding the same list also sees it empty.
        /// </summary>
        public void clearData()
        {
            playerID = 0;
            appScopedFbUserID = -1;
            fbBusinessToken = "na";
            firstName = "na";
            lastName = "na";
            email = "na";
            timezone = 0f;
            gender = "na";
            link = "na";
            locale = "na";
            loginChannel = 0;
            loginCount = 0;
            requestedUsers.Clear();
        }

        /// <summary>
        /// This builds brace-wrapped, comma-separated key:value text with the values unquoted and a
        /// comma before the closing brace. The requested ids are joined inside square brackets
        /// under the key apprequests.
        /// </summary>
        public string toString()
        {
            StringBuilder strBuffer = new StringBuilder("{");
            // ID
            strBuffer.Append("playerID:" + playerID + ",");
            strBuffer.Append("appScopedFbUserID:" + appScopedFbUserID + ",");
            strBuffer.Append("fbBusinessToken:" + fbBusinessToken + ",");
            strBuffer.Append("firstName:" + firstName + ",");
            strBuffer.Append("lastName:" + lastName + ",");
            strBuffer.Append("email:" + email + ",");
            strBuffer.Append("timezone:" + timezone + ",");
            strBuffer.Append("gender:" + gender + ",");
            strBuffer.Append("link:" + link + ",");
            strBuffer.Append("locale:" + locale + ",");
            strBuffer.Append("loginChannel:" + loginChannel + ",");
            strBuffer.Append("apprequests:[" + string.Join(",", requestedUsers) + "],");
            strBuffer.Append("logincong:" + loginCount + ",");
            // End
            strBuffer.Append("}");
            return strBuffer.ToString();
        }


    }
}
