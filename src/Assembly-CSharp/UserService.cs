/*
 * Holds the current User and calls OnReceiveUser with it on every assignment; Awake assigns a new
 * User, so User is non-null after Awake unless later set to null.
 */
using GameKit;
using UnityEngine;

public class UserService : Service<UserService>
{
    public delegate void UserDelegate(User user);
    public UserDelegate OnReceiveUser;

    private User user;
    public User User
    {
        get
        {
            return user;
        }
        set
        {
            user = value;

            // Delegateを叩く
            if (OnReceiveUser != null)
            {
                OnReceiveUser(user);
            }
        }
    }

    void Awake()
    {
        this.User = new User();
    }
}
