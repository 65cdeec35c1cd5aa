public enum ButtonType {
    /// <summary>
    /// Values are explicit, so reordering members keeps the numbers any mapping relies on.
    /// </summary>
    none=0,
    confirm=1,
    back=2,
    play=3,
    pause=4,
    /// <summary>
    /// map
    /// </summary>
    map=5,
    /// <summary>
    /// dialy
    /// </summary>
    dialy=6,
    /// <summary>
    /// bag
    /// </summary>
    bag = 7,
    /// <summary>
    /// any key (menu)
    /// </summary>
    anykey = 8,
    /// <summary>
    /// Gui panel
    /// </summary>
    testGUI = 9,
    photo = 10
}
