/*
 * A Rewired ControlMapper contract for selectables that extends Unity's cancel handling and adds a
 * disabled-highlighted appearance and auto-navigation flags.
 */
namespace Rewired.UI.ControlMapper {
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public interface ICustomSelectable : ICancelHandler {

        /// <summary>
        /// These three mirror the sprite, colour and animation-trigger transitions for a selectable
        /// that is highlighted while disabled.
        /// </summary>
        Sprite disabledHighlightedSprite { get; set; }
        Color disabledHighlightedColor { get; set; }
        string disabledHighlightedTrigger { get; set; }

        /// <summary>
        /// Automatically navigate to the next Selectable Up if this Selectable is Disabled.
        /// </summary>
        bool autoNavUp { get; set; }
        /// <summary>
        /// Automatically navigate to the next Selectable Down if this Selectable is Disabled.
        /// </summary>
        bool autoNavDown { get; set; }
        /// <summary>
        /// Automatically navigate to the next Selectable Left if this Selectable is Disabled.
        /// </summary>
        bool autoNavLeft { get; set; }
        /// <summary>
        /// Automatically navigate to the next Selectable Right if this Selectable is Disabled.
        /// </summary>
        bool autoNavRight { get; set; }

        /// <summary>
        /// Gives other code a UnityAction to subscribe to for cancellation, separate from the
        /// inherited OnCancel.
        /// </summary>
        event UnityAction CancelEvent;
    }
}
