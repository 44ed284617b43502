/*
 * Cycles through five menu and result views with the right arrow key, hiding the previous view and
 * showing the next. Level and best score are local counters that advance each time the cycle
 * returns to the main menu.
 */
using UnityEngine;
using Dalmevan.LevelViews;

public class Player_Views : MonoBehaviour
{

	enum State { MAIN_MENU, GAME, SUCCESS, FAILURE, SUCCESSSTARS };

	State	m_State;
	int		m_Level;
	int	    m_BestScore;

    float   m_StartTime;

	void Start()
	{
		m_State = State.MAIN_MENU;
		m_Level = 1;
		m_BestScore = 100;
	}

	void Update()
	{
        if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			// Wraps after SUCCESSSTARS: (4 + 1) % 5 gives MAIN_MENU.
			m_State = (State)(((int)m_State + 1) % 5);
			switch (m_State)
			{
				case State.MAIN_MENU:
					// Each full cycle adds 1 to the level and 100 to the best score, e.g. 1 and
					// 100 become 2 and 200.
					m_Level++;
					m_BestScore += 100;
					SingletonMB<SuccessStarsView>.Instance.Hide();
					SingletonMB<MainMenuView>.Instance.Show();
					break;
				case State.GAME:
                    m_StartTime = Time.time;
					SingletonMB<MainMenuView>.Instance.Hide();
					SingletonMB<ProgressionView>.Instance.Show();
					break;
				case State.SUCCESS:
					SingletonMB<ProgressionView>.Instance.Hide();
					SingletonMB<SuccessView>.Instance.Show();
					break;
				case State.FAILURE:
					SingletonMB<SuccessView>.Instance.Hide();
					SingletonMB<FailureView>.Instance.Show();
					break;
				case State.SUCCESSSTARS:
					SingletonMB<FailureView>.Instance.Hide();
					SingletonMB<SuccessStarsView>.Instance.Show(3);
					break;
			}

		}
	}
}
