/*
 * Parses a reply whose "key" entry holds one user card, which AfterInitialize converts and exposes
 * read-only as UserCard.
 */
using System.Collections;

public class AlbumListResponse : ServerResponse
{
    private class ValueKey
    {
        public static readonly string Key = "key";
    }

    public AlbumListResponse()
    {
    }



    public UserCard UserCard
    {
        get;
        private set;
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        this.UserCard = dictionary.ConvertToEntity<UserCard>(ValueKey.Key);
    }
}
