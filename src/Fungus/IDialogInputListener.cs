/*
 * Single callback contract for advancing to the next dialog line.
 */
namespace Fungus {
    public interface IDialogInputListener {
        void OnNextLineEvent();
    }
}
