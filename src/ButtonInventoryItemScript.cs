/*
 * Represents one inventory slot button. SetItem looks up the item ID in an XML item list that is
 * loaded once and shared by all instances. It takes the item's type, price, max and optional
 * sprite name, loads the sprite from Resources, then sets the quantity. SetQuantity clamps the
 * value to zero, hides the icon when empty and shows the quantity badge only above one. With
 * dragging enabled, a drag spawns a preview under the canvas that follows the pointer; release
 * destroys it and tweens the button back to full scale.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Xml;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

using UnityEngine.EventSystems;

public class ButtonInventoryItemScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    #region Attributes

    /// <summary>
    /// Static, so the first instance that calls InitXML with a definition asset parses it, and
    /// every later instance reuses that document instead of its own asset.
    /// </summary>
    static public XmlDocument xmldocument;
    public TextAsset xmlDefinition;

    /// <summary>
    /// Obscured types keep these values masked in memory and convert implicitly to and from plain
    /// values.
    /// </summary>
    private ObscuredInt objectID = 1;

    private ObscuredInt quantity; // QUANTITY STOCK
    private ObscuredInt price;
    private ObscuredInt max;
    private ObscuredString type;


    private XmlElement xmlDecorNode;

    private bool isDragEnabled = false;
    private Vector3 m_StartPos;
    private GameObject gameObjectDragged;


    #endregion

    #region Methods

    // Use this for initialization
    void Start ()
    {
        
	}

    private void InitXML()
    {
        if (xmldocument == null)
        {
            TextAsset txt = xmlDefinition;
            if (txt != null)
            {
                StringReader reader = new StringReader(txt.text);
                xmldocument = new XmlDocument();
                // With no resolver, external references in the XML are not fetched.
                xmldocument.XmlResolver = null;
                xmldocument.Load(reader);
            }
        }
    }

    // Update is called once per frame
    void Update ()
	{
	}

    public void SetEnableDrag(bool isEnabled)
    {
        this.isDragEnabled = isEnabled;
    }

    public void OnDrag(PointerEventData data)
    {
        if(isDragEnabled)
        {
            if(this.gameObjectDragged == null)
            {
                
                // Created on the first drag event and reused until pointer up clears it.
                this.gameObjectDragged = Instantiate(Resources.Load("PreviewItem") as GameObject);
                this.gameObjectDragged.transform.SetParent(GameObject.Find("/Canvas").transform);
                this.gameObjectDragged.GetComponent<PreviewItemScript>().SetItemImage(this.transform.FindChild("Image").GetComponent<Image>().sprite, objectID);
            }

            // Follows Input.mousePosition rather than the event's position.
            this.gameObjectDragged.transform.position = Input.mousePosition;
        }
    }

    #region XML Item

    public void Refresh()
    {
        this.transform.FindChild("ClipQuantity/Text").GetComponent<Text>().text = "x" + quantity;
    }
    
    public void SetItem(int pObjectID = 1, int pQuantity = 1)
    {
        this.objectID = pObjectID;

        InitXML();
        // Cleared first so an ID missing from the list leaves type null; price and max then keep
        // their previous values.
        type = null;
        string tSrc = null;
        foreach (XmlNode node in xmldocument["items"].GetElementsByTagName("item"))
        {
            // Each item node needs a numeric id attribute for int.Parse.
            var tId = int.Parse(node.Attributes["id"].Value) ;
            if (tId == objectID)
			{
                type = node.Attributes["type"].Value;

                if (node.Attributes["price"] != null)
				{
                    this.price = int.Parse(node.Attributes["price"].Value);
				}
				else
				{
					this.price = 0;
				}

                // Items without a max are limited to 1, and items without a price cost 0.
                if (node.Attributes["max"] == null)
                {
                    this.max = 1;
                }
                else
                {
                    this.max = int.Parse(node.Attributes["max"].Value);
                }

                if(node.Attributes["src"] != null)
                {
                    tSrc = node.Attributes["src"].Value;
                }
				
				break;
            }
		}

        try
        {
            string tItemSpriteName = "item_" + objectID;
            // The src attribute overrides the default name: ID 12 without src loads
            // Inventory/item_12.
            if(tSrc != null)
            {
                tItemSpriteName = tSrc;
            }
            print("itemSpriteName: " + tItemSpriteName);
            this.transform.FindChild("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("Inventory/" + tItemSpriteName);
        }
        catch (KeyNotFoundException)
        {
            print("Exception: Can't find sprite for item ID " + objectID);
        }
		
        SetQuantity(pQuantity);
	}

    public string GetType()
    {
        return type;
    }

    public int GetMax()
    {
        return max;
    }
    
    public int GetObjectID()
    {
        return objectID;
    }
    
    public int GetPrice()
    {
        return price;
    }

    /// <summary>
    /// Room left up to max: with max 3 and quantity 1 this gives 2, which HasQuantityNotUsed treats
    /// as true.
    /// </summary>
    public int GetQuantityNotUsed()
    {
        return GetMax() - GetQuantity();
    }

    public bool HasQuantityNotUsed()
    {
        if (GetQuantityNotUsed() > 0)
        {
            return true;
        }
        return false;
    }

    public void SetQuantity(int pQuantity)
    {
        this.quantity = pQuantity;

        // Copies the current colour so only alpha changes below.
        Color tColor;
        tColor = new Color();
        Image UIImage = this.transform.FindChild("Image").GetComponent<Image>();
        tColor.a = UIImage.color.a;
        tColor.r = UIImage.color.r;
        tColor.g = UIImage.color.g;
        tColor.b = UIImage.color.b;

        // Zero or negative stock is clamped to 0 and the icon made transparent. At 1 the badge
        // hides; from 2 up it shows, e.g. "x2".
        if (quantity <= 0)
        {
            quantity = 0;
            tColor.a =  0f;
            this.transform.FindChild("ClipQuantity").gameObject.SetActive(false);
        }
        else
        {
            tColor.a = 1f;
            if(quantity <= 1)
            {
                this.transform.FindChild("ClipQuantity").gameObject.SetActive(false);
            }
            else
            {
                this.transform.FindChild("ClipQuantity").gameObject.SetActive(true);
            }
            this.transform.FindChild("ClipQuantity/Text").GetComponent<Text>().text = "x" + quantity;
        }
        UIImage.color = tColor;
    }

	
	public int AddQuantity(int pQuantity)
	{
        SetQuantity(quantity + pQuantity);
		return 0;
	}

	public void SubstractOne()
	{
        SetQuantity(quantity - 1);
	}

    public int GetQuantity()
    {
        return quantity;
    }

    /// <summary>
    /// True when stock covers the request, including an equal amount: asking for 3 with quantity 3
    /// is enough.
    /// </summary>
    public bool HasEnough(int pQuantity)
    {
        if (pQuantity > quantity)
        {
            return false;
        }
        return true;
    }

    #endregion

    // EVENTS
    public void OnPointerDown(PointerEventData data)
    {
        // Remembered so pointer up can snap the button back.
        this.m_StartPos = this.transform.position;

        print("OnPointerDown");
    }

    public void OnPointerUp(PointerEventData data)
    {
        if(isDragEnabled)
        {
            // Stops running tweens, restores the position, drops the preview, then tweens scale
            // back to 1 over 0.1 seconds.
            LeanTween.cancel(this.gameObject);
            this.transform.position = this.m_StartPos;
            if (this.gameObjectDragged != null)
            {
                Destroy(this.gameObjectDragged.gameObject);
            }
            this.gameObjectDragged = null;
            LeanTween.scaleX(this.gameObject, 1f, 0.1f);
            LeanTween.scaleY(this.gameObject, 1f, 0.1f);
        }
    }

    #endregion
}
