/*
 * Stores three strings for a state transition exactly as given. MFAuthType here is a string, not
 * the enum.
 */
namespace BriviNor.Structs
{
    public class StateTransitionSettings
    {
        public string meaning;
        public string reason;
        public string MFAuthType;

        public StateTransitionSettings(string meaning, string reason, string MFAuthType)
        {
            this.meaning = meaning;
            this.reason = reason;
            this.MFAuthType = MFAuthType;
        }
    }
}
