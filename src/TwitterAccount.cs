/*
 * Concrete Twitter account entity that adds nothing to its base.
 */
using GameKit;

public class TwitterAccount : TwitterAccountBase {}
