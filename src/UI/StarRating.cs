using UnityEngine;

/// <summary>
/// Shows a 1-10 player rating as stars: each star is worth two points, so an odd rating ends
/// with a half star (7 shows three and a half).
/// </summary>
public class StarRating : MonoBehaviour
{
    public GameObject[] Stars;
    public GameObject[] HalfStars;

    public void Set(int rating)
    {
        int fullStars = rating / 2;
        bool halfStar = rating % 2 == 1;

        for (int i = 0; Stars != null && i < Stars.Length; i++)
        {
            ScreenUtil.SafeSetActive(Stars[i], i < fullStars);
        }

        for (int i = 0; HalfStars != null && i < HalfStars.Length; i++)
        {
            ScreenUtil.SafeSetActive(HalfStars[i], halfStar && i == fullStars);
        }
    }
}
