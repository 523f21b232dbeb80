/*
 * Snaps a horizontal ScrollRect to whole pages. The first LateUpdate lays the content's children
 * out _PageSize apart, records the content position of each page and restores any saved page.
 * Ending a drag or left/right navigation picks a page, which becomes the target LateUpdate eases
 * toward, and the choice is stored through ChangeBulletsInfo. Each later LateUpdate also passes
 * the scroll fraction to every scroll item.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Extensions/Horizontal Scroll Snap")]
    [RequireComponent(typeof(ScrollRect))]
    public class HorizontalScrollSnap : Selectable, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        [Tooltip("Paging Size. (optional)")]
        public int _PageSize = 100;
        [Tooltip("Paging Size. (optional)")]
        public int _Pages = 1;
        [Tooltip("The gameobject that contains toggles which suggest pagination. (optional)")]
        public PagingDelegate PagingDelegate;
        [Tooltip("Save Paging Value(optional)")]
        public string _PlayerPrefString = string.Empty;

        public int CurrentPage;
        //    -------------------------------
        //    'Wiring' parts
        private Transform mScreensContainer;
        /// <summary>
        /// Content localPosition for each page, filled in Init; index i matches page i.
        /// </summary>
        private List<Vector3> mPositions;
        private ScrollRect mScrollRect;
        //
        //    -------------------------------
        //    Lerping vars
        private Vector3 mLerpTarget;
        /// <summary>
        /// True while LateUpdate eases the content toward mLerpTarget; any OnDrag clears it so the
        /// easing does not fight the user's drag.
        /// </summary>
        private bool mblerp = false;

        //    -------------------------------
        //Layout info for the cells
        private int mContainerSize;

        public CustomScrollItem[] _ScrollItems = new CustomScrollItem[0];

        /// <summary>
        /// False until the first LateUpdate has run Init; Refresh does nothing before then.
        /// </summary>
        bool tbInitialize = false;
        /// <summary>
        /// Lets the first OnDrag of a gesture run OnBeginDrag; OnEndDrag re-arms it.
        /// </summary>
        bool mbCanStartDrag = true;
        Vector3 mStartPosition = new Vector3();

        //Refresh
        public void Refresh()
        {
            if (tbInitialize)
            {
                float tfScrollValue = ScrollValue();
                for (int i = 0; i < _ScrollItems.Length; i++)
                {
                    _ScrollItems[i].OnScrollValue(tfScrollValue);
                }
            }
        }

        private void Init()
        {
            CurrentPage = 0;
            // With a key set, a stored page is restored; otherwise 0 is written so the key exists.
            if (_PlayerPrefString != string.Empty)
            {
                if (PlayerPrefs.HasKey(_PlayerPrefString))
                {
                    CurrentPage = PlayerPrefs.GetInt(_PlayerPrefString);
                }
                else
                {
                    PlayerPrefs.SetInt(_PlayerPrefString, 0);
                }
            }

            mScrollRect = gameObject.GetComponent<ScrollRect>();
            mScreensContainer = mScrollRect.content;
            Debug.Log(mScreensContainer.localPosition);

            // Children must be placed and the content width set before the page positions are
            // sampled below.
            DistributePages();

            _Pages = mScreensContainer.childCount;
            mblerp = false;
            mPositions = new List<Vector3>();
            if (_Pages > 0)
            {
                for (int i = 0; i < _Pages; i++)
                {
                    // Samples each page by moving the ScrollRect there and reading back the
                    // content's localPosition, e.g. 3 pages give normalized positions 0, 0.5 and
                    // 1.
                    mScrollRect.horizontalNormalizedPosition = (float)i / (float)(_Pages - 1);
                    mPositions.Add(mScreensContainer.localPosition);
                }
            }
            mScrollRect.horizontalNormalizedPosition = (float)0 / (float)(_Pages - 1); ;
            // The width is read with the content at page 0, and ScrollValue divides by it.
            mContainerSize = (int)mScreensContainer.gameObject.GetComponent<RectTransform>().offsetMax.x;
            mScrollRect.horizontalNormalizedPosition = (float)CurrentPage / (float)(_Pages - 1);
            ChangeBulletsInfo(CurrentPage);
        }

        void LateUpdate()
        {
            // Setup runs once, on the first LateUpdate rather than in Awake or Start.
            if (!tbInitialize)
            {
                Init();
                tbInitialize = true;
            }
            else
            {
                if (mblerp)
                {
                    Debug.Log("Lerp..........");
                    //handle lerping
                    mScreensContainer.localPosition = Vector3.Lerp(mScreensContainer.localPosition, mLerpTarget, 7.5f * Time.deltaTime);
                    // Each frame moves 7.5 × deltaTime of the remaining gap, which only approaches
                    // the target, so easing stops once within 0.0005 units.
                    if (Vector3.Distance(mScreensContainer.localPosition, mLerpTarget) < 0.0005f)
                    {
                        mblerp = false;
                    }
                }

                if (tbInitialize)
                {
                    float tfScrollValue = ScrollValue();
                    for (int i = 0; i < _ScrollItems.Length; i++)
                    {
                        _ScrollItems[i].OnScrollValue(tfScrollValue);
                    }
                }
            }
        }


        private void NextScreenCommand()
        {
            if (CurrentPage < _Pages - 1)
            {
                mblerp = true;
                CurrentPage++;

                mLerpTarget = mPositions[CurrentPage];
                ChangeBulletsInfo(CurrentPage);
            }
        }

        private void PrevScreenCommand()
        {
            if (CurrentPage > 0)
            {
                mblerp = true;
                CurrentPage--;
                mLerpTarget = mPositions[CurrentPage];
                ChangeBulletsInfo(CurrentPage);
            }
        }


        /// <summary>
        /// Linear search for the smallest distance; on equal distances the lower index wins, and
        /// with no positions it returns 0.
        /// </summary>
        private int FindClosestTo(Vector3 start, List<Vector3> positions)
        {
            int tResult = 0;
            float distance = Mathf.Infinity;

            for (int i = 0; i < mPositions.Count; i++)
            {
                float tcurrent = Vector3.Distance(start, mPositions[i]);
                if (tcurrent < distance)
                {
                    distance = tcurrent;
                    tResult = i;
                }
            }
            return tResult;
        }

        /// <summary>
        /// Returns |offsetMin.x| clamped to 1..mContainerSize - 1, divided by mContainerSize; with
        /// a width of 300, an offset of -150 gives 0.5 and 0 gives 1/300.
        /// </summary>
        public float ScrollValue()
        {
            float tfValue = Mathf.Abs(mScreensContainer.gameObject.GetComponent<RectTransform>().offsetMin.x);
            tfValue = Mathf.Clamp(tfValue, 1, mContainerSize - 1);
            float tfPos = tfValue / mContainerSize;
            return tfPos;
        }

        /// <summary>
        /// Persists the page under _PlayerPrefString when one is set and tells PagingDelegate, if
        /// assigned, which page is now shown.
        /// </summary>
        private void ChangeBulletsInfo(int pPage)
        {

            //Save Player Prefs
            if (_PlayerPrefString != string.Empty)
            {

                PlayerPrefs.SetInt(_PlayerPrefString, pPage);
            }
            PlayerPrefs.Save();
            Debug.Log(PlayerPrefs.GetInt(_PlayerPrefString));

            if (PagingDelegate != null)
            {
                PagingDelegate.SetPageIndex(pPage);
            }
        }

        private void DistributePages()
        {
            // Centres the row on the content's origin: 3 children at _PageSize 100 give a first
            // offset of -150 + 50 = -100, so the children sit at -100, 0 and 100.
            int tfMiddlePivot = (mScreensContainer.transform.childCount * _PageSize / 2 * -1) + _PageSize / 2;
            int i = 0;
            int tfLength = 0;
            for (i = 0; i < mScreensContainer.transform.childCount; i++)
            {
                RectTransform tchild = mScreensContainer.transform.GetChild(i).gameObject.GetComponent<RectTransform>();
                tfLength = (tfMiddlePivot + i * _PageSize);
                tchild.anchoredPosition = new Vector2(tfLength, 0);
            }
            int tfPivot = tfLength + (tfMiddlePivot * -1);
            mScreensContainer.gameObject.GetComponent<RectTransform>().offsetMax = new Vector2(tfPivot, 0);
        }

        //Drag
        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!interactable) return;

            mStartPosition = mScreensContainer.localPosition;

            // Re-derives the page from the scroll fraction, truncating: 0.6 × 3 pages = 1.8 gives
            // page 1.
            int swipeOffset = (int)(ScrollValue() * _Pages);
            if (CurrentPage != swipeOffset)
                CurrentPage = swipeOffset;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (!interactable) return;

            mbCanStartDrag = true;
            if (mScrollRect.horizontal)
            {
                mblerp = true;
                // Snaps to whichever sampled page position the content is nearest to on release.
                int closestPoint = FindClosestTo(mScreensContainer.localPosition, mPositions);
                CurrentPage = closestPoint;
                mLerpTarget = mPositions[CurrentPage];
                ChangeBulletsInfo(CurrentPage);
                Debug.Log("Current Page : " + CurrentPage);

            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!interactable) return;
            mblerp = false;

            // The first OnDrag of each gesture calls OnBeginDrag itself, then blocks repeats until
            // OnEndDrag.
            if (mbCanStartDrag)
            {
                OnBeginDrag(eventData);
                mbCanStartDrag = false;
            }
        }

        /// <summary>
        /// Left/right navigation changes page instead of moving selection; returning null leaves no
        /// other Selectable to move to.
        /// </summary>
        public override Selectable FindSelectableOnLeft()
        {
            PrevScreenCommand();
            return null;
        }

        public override Selectable FindSelectableOnRight()
        {
            NextScreenCommand();
            return null;
        }
    }
}
