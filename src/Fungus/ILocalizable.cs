/*
 * Contract for objects that expose standard text, a description and a string id.
 */
namespace Fungus {
    public interface ILocalizable {
        string GetStandardText();
        void SetStandardText(string standardText);
        string GetDescription();
        string GetStringId();
    }
}
