/*
 * Links two dev input fields to a User. FillOut writes its point and coin into the fields, and
 * GetUserData parses the fields back into that user.
 */
using UnityEngine;
using GameKit;

public class DevViewModel : MonoBehaviour
{	
	[SerializeField]
	private UIInput pointInput;
	
	[SerializeField]
	private UIInput coinInput;
	
	private User user;
	
	public User User {
		get { return user; }
		set { user = value; }
	}
	
	public User GetUserData()
	{
		if (user == null)
		{
			user = Service<UserService>.SharedInstance.User;
		}
		
		// int.Parse throws on empty or non-numeric text, so both inputs must hold whole numbers.
		user.ProducePoint = int.Parse(pointInput.value);
		user.Coin = int.Parse(coinInput.value);
		
		return user;
	}
	
	public void Reload()
	{
		user = Service<UserService>.SharedInstance.User;
		FillOut();
	}
	
	public void FillOut()
	{
		if (user == null)
		{
			return;
		}

		if (pointInput != null)
		{
			pointInput.value = user.ProducePoint.ToString();
		}
		if (coinInput != null)
		{
			coinInput.value = user.Coin.ToString();
		}
	}
}
