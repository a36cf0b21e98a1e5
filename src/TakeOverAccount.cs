/*
 * Concrete take-over account entity that adds nothing to its base.
 */
using GameKit;

public class TakeOverAccount : TakeOverAccountBase {}
