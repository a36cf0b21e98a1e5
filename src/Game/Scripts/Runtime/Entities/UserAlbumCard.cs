/*
 * Album card entity that adds nothing to UserAlbumCardBase.
 */
using GameKit;

public class UserAlbumCard: UserAlbumCardBase
{

}
