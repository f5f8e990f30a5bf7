/*
 * Callbacks a writer raises on input, start (with a clip), pause, resume, end and each glyph.
 */
using UnityEngine;

namespace Fungus {
    public interface IWriterListener {
        void OnInput();
        void OnStart(AudioClip audioClip);
        void OnPause();                
        void OnResume();
        void OnEnd();
        void OnGlyph();
    }
}
