/*
    Class, holding conversation Data
    -Username
    -usermessage
    -Text or image
*/
public class ConversationData {

    //class methods, variables
    public bool mSpriteType;
    /// <summary>
    /// Defaults to empty, never null, when built without the factory.
    /// </summary>
    public string mUserType = string.Empty;
    public string mMessage = string.Empty;

    /// <summary>
    /// Factory with sprite flag defaulting to false, so callers get a text message unless they pass
    /// true.
    /// </summary>
    public static ConversationData CreateData(string _message, string _userType, bool _SpriteType = false)
    {
        return new ConversationData
        {
            mMessage = _message,
            mUserType = _userType,
            mSpriteType = _SpriteType
        };
    }
}
