/*
 * Tracks remaining lives and draws them as two bars. The over bar grows with lives left and the
 * under bar fills the lost portion, each at width units per life. A damage-taken event removes one
 * life.
 */
using UnityEngine;
using UnityEngine.UI;
namespace GARVILIX.TeamName
{
    public class HealthBar : MonoBehaviour
    {
        [SerializeField]
        private Image under;
        [SerializeField]
        private Image over;
        [SerializeField]
        private int width;
        [SerializeField]
        private int maxLives;

        private int currentLives;


        public int GetCurrentLives()
        {
            return currentLives;
        }
        public void SetCurrentLives(int newLives)
        {
            currentLives = newLives;
            // For example, with width 50, maxLives 3 and 2 lives, over is 100 wide and under is
            // 50. The two always add up to maxLives*width.
            int newWidth = this.width * currentLives;
            int leftWidth = this.width * (maxLives - currentLives);
            over.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, newWidth);
            under.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, leftWidth);


        }

        private void DamageTaken()
        {
            SetCurrentLives(currentLives - 1);
            // gameover is emitted only on the hit that brings lives to exactly zero.
            if (currentLives == 0)
            {
                EventManager.Instance.EmitEvent("gameover");
            }
            
        }
       
        // Start is called before the first frame update
        void Start()

        {
            EventManager.Instance.AddEventListener("damage-taken", DamageTaken);
            // This uses integer math; with 3 lives of width 50, the bars sit at -75 and 75 around
            // the centre.
            over.rectTransform.localPosition = new Vector3(-maxLives * width / 2, 0, 0);
            under.rectTransform.localPosition = new Vector3(maxLives * width / 2, 0, 0);
            SetCurrentLives(maxLives);
        }
    }
}
