/*
 * Maps a slider position to a raise amount between the minimum and maximum sent with the player's
 * turn. updateBetValues reads [min, max, increment] from the turn, sizes the slider and sets the
 * range labels. Every slider change runs ValueChangeCheck, which stores the chosen amount for
 * getCurrentBetAmount. When the range holds fewer than 20 increments, the slider gets 20 finer
 * positions, and each one is snapped down to a valid increment.
 */
using DG.Tweening;
using PokerMessage;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PokerGame
{
    public class RaiseSliderScript : MonoBehaviour
    {
        public Text minBetText;
        public Text maxBetText;
        public Text stepOneText;
        public Text stepTwoText;
        public Text betAmount;
        public Text betActiveAmountText;
        public Slider mainSlider;

        private long _currentBetAmount;
        private int _incValue;
        private int _newIncrementValue;
        /// <summary>
        /// When true, slider positions are mapped through getActualBetValue instead of being
        /// multiplied directly by the increment.
        /// </summary>
        private bool _hasLesserIncrements = false;
        private long _minBetValue;
        private long _maxBetValue;

        private int MAX_INCREMENTS = 20;

        // Use this for initialization
        void Start()
        {
            // Because the listener is attached here, setting the value in code, as
            // resetSliderValue does, also runs ValueChangeCheck when the value changes.
            mainSlider.value = 0;

            mainSlider.onValueChanged.AddListener((value) => 
            {
                ValueChangeCheck ();
            });
        }

        public void updateBetValues(GamePlayTurn gpt)
        {
            // At least three entries are expected. When the list is empty, all fields and labels
            // keep their previous values.
            if (gpt.betAmounts.Count > 0)
            {
                _minBetValue = gpt.betAmounts[0];
                _maxBetValue = gpt.betAmounts[1];
                _incValue = (int)gpt.betAmounts[2];
                _currentBetAmount = _minBetValue;

                // Integer division drops any remainder. For example, min 0, max 1030 and increment
                // 50 give 20 steps, and the last position then reads 1000 until ValueChangeCheck
                // forces it to the maximum.
                int steps = (int)((_maxBetValue - _minBetValue) / _incValue);

                mainSlider.minValue = 0;
                if (steps < MAX_INCREMENTS)
                {
                    _hasLesserIncrements = true;
                }
                else
                {
                    _hasLesserIncrements = false;
                }

                // For example, min 100, max 500 and increment 50 give 8 steps, which is fewer than
                // 20. The slider then gets 20 positions that are each 400 / 20 = 20 apart.
                if (_hasLesserIncrements)
                {
                    _newIncrementValue = (int)((_maxBetValue - _minBetValue) / MAX_INCREMENTS);
                    steps = MAX_INCREMENTS;
                }
                mainSlider.maxValue = steps;

                minBetText.text = PokerGameData.getFormattedAmountString(_minBetValue, 999);
                maxBetText.text = PokerGameData.getFormattedAmountString(_maxBetValue, 999);

                // The tick labels sit at one third and two thirds of the range. For example, min
                // 100 and max 400 label 200 and 300.
                long tempBet = _minBetValue + ((_maxBetValue - _minBetValue) / 3);
                stepOneText.text = PokerGameData.getFormattedAmountString(tempBet, 999);
                tempBet = _minBetValue + ((_maxBetValue - _minBetValue) * 2 / 3);
                stepTwoText.text = PokerGameData.getFormattedAmountString(tempBet, 999);

                // A label of three characters or fewer is placed at x 67, and a longer one at x
                // 60. The other three labels follow the same rule.
                if (minBetText.text.Length <= 3)
                {
                    minBetText.transform.localPosition = new Vector3(67f, minBetText.transform.localPosition.y);
                }
                else
                {
                    minBetText.transform.localPosition = new Vector3(60f, minBetText.transform.localPosition.y);
                }

                if (maxBetText.text.Length <= 3)
                {
                    maxBetText.transform.localPosition = new Vector3(67f, maxBetText.transform.localPosition.y);
                }
                else
                {
                    maxBetText.transform.localPosition = new Vector3(60f, maxBetText.transform.localPosition.y);
                }

                if (stepOneText.text.Length <= 3)
                {                    
                    stepOneText.transform.localPosition = new Vector3(67f, stepOneText.transform.localPosition.y);
                }
                else
                {
                    stepOneText.transform.localPosition = new Vector3(60f, stepOneText.transform.localPosition.y);
                }

                if (stepTwoText.text.Length <= 3)
                {
                    stepTwoText.transform.localPosition = new Vector3(67f, stepTwoText.transform.localPosition.y);
                }
                else
                {
                    stepTwoText.transform.localPosition = new Vector3(60f, stepTwoText.transform.localPosition.y);
                }

                // The amount labels restart at the minimum. The slider itself is moved back to
                // zero only by resetSliderValue.
                betAmount.text = PokerGameData.getFormattedAmountString(_minBetValue, 9999);
                betActiveAmountText.text = PokerGameData.getFormattedAmountString(_minBetValue, 99999);
            }
        }

        /// <summary>
        /// Lists every valid bet from the minimum in steps of incValue, then appends the maximum.
        /// For example, 100, 500 and 50 give 100, 150, …, 450, 500.
        /// </summary>
        private List<long> generateNewIncrements(long minBetValue,long maxBetValue,int incValue){

            List<long> bets = new List<long>();

            for(long i = minBetValue; i < maxBetValue; i += incValue) {
               
                    bets.Add (i);

            }

            bets.Add (maxBetValue);

            return bets;


        }
        private long getActualBetValue(long sliderValue)
        {

            List<long> bets = generateNewIncrements (_minBetValue, _maxBetValue, _incValue);

            // With min 100, step 20 and slider 3, v is 160. The first listed bet above it is 200,
            // so 150 is returned. A v that no list entry exceeds returns the maximum.
            long v = _minBetValue + (sliderValue * _newIncrementValue);

            for(int i = 1; i < bets.Count; i++) {

                if (v < bets [i])
                    return bets [i - 1];

            }
               

            return _maxBetValue;

        }

        public void ValueChangeCheck()
        {
            if (_hasLesserIncrements)
            {
                _currentBetAmount = getActualBetValue((long)mainSlider.value);
            }
            else
            {
               
                // This branch has one slider position per increment. For example, min 100,
                // increment 50 and slider 4 give 300.
                _currentBetAmount = _minBetValue + (long)(_incValue * mainSlider.value);

            }
            // The last position always gives the exact maximum, even when the increment does not
            // divide the range evenly.
            if (mainSlider.value == mainSlider.maxValue)
            {
                _currentBetAmount = _maxBetValue;
            }
            betAmount.text = PokerGameData.getFormattedAmountString(_currentBetAmount, 9999);
            betActiveAmountText.text = PokerGameData.getFormattedAmountString(_currentBetAmount, 99999);

            AudioPlayer.instance.playSound(AudioPlayer.instance.SliderSound);
        }

        public long getCurrentBetAmount()
        {
            return _currentBetAmount;
        }

        public void resetSliderValue()
        {
            mainSlider.value = 0;
        }
    }
}
