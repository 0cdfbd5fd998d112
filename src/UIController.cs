/*
 * At scene start, shows one score marker per point for each player, read from the static scores in
 * GM.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
    public GameObject[] player1Score;
    public GameObject[] player2Score;

    void Start()
    {
        int score = GM.GetPlayerScore(1);
        for (int i = 0; i < score; i++)
        {
            player1Score[i].SetActive(true);
        }

        score = GM.GetPlayerScore(2);
        for (int i = 0; i < score; i++)
        {
            player2Score[i].SetActive(true);
        }
    }

    void Update()
    {

    }
}
