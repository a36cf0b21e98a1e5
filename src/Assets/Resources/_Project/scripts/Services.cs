/*
 * Services derives from SingletonGameObject, with itself as the type argument, and adds no
 * members.
 */
using GameKit;

public class Services : SingletonGameObject<Services>
{
   
}
