/*
 * Value type holding one portrait's display state: visibility, dimming, sprite, position, facing
 * and image. Being a struct, it is copied on assignment.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fungus {
    public struct PortraitState {
        public bool onScreen;
        public bool dimmed;
        public DisplayType display;
        public Sprite portrait;
        public RectTransform position;
        public FacingDirection facing;
        public Image portraitImage;
    }
}
