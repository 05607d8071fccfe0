/*
 * Scene singleton that owns the payment controller and the single in-progress Product. Awake
 * publishes Instance. Start picks a controller from the bootstrap channel type and reloads any
 * unfinished product saved in PlayerPrefs, re-attaching its completion callback because the
 * restored object is newly built and has none. CheckProduct resumes that product. When it
 * completes, OnProductComplete clears the save and notifies the controller.
 */
using Prime31;
using UnityEngine;

public class IAPManager : MonoBehaviour
{
    private IAPControllerBase _iapCtrl;

    public IAPControllerBase IAPCtrl
    {
        get { return _iapCtrl; }
    }

    public static IAPManager Instance;
    protected Product _curProduct;

    public virtual void Awake()
    {
        Instance = this;
    }

    public virtual void Start()
    {
        _iapCtrl = CreateIAPCtrl(UnitySingleton<LanteBex_Bootstrap>.Instance.ChannelType);

        //检测product文件，可能上一次未完成支付
        _curProduct = ProductUtil.Get();
        if (_curProduct != null)
        {
            Debug.LogError("有一个产品未完成支付 : " + _curProduct.productIdentifier + "\t\t" + (ProductState)_curProduct.productState);
            _curProduct.SetCompleteCallback(OnProductComplete);
        }
    }

    public Product CurProduct
    {
        get { return _curProduct; }
        set { _curProduct = value; }
    }

    public void Refresh()
    {
        if (_iapCtrl != null)
        {
            _iapCtrl.Init(this);
        }
    }

    public virtual void Update()
    {
    }

    public virtual void OnPurchaseClicked(int topupId)
    {
        if (_iapCtrl != null)
        {
            _iapCtrl.Purchase(topupId);
        }

    }

    public IAPControllerBase CreateIAPCtrl(ChannelType channelType)
    {
        IAPControllerBase iapCtrl = null;
        // Only GooglePlay gets its own controller. Every other channel value, iOS included, gets
        // AndroidIAPControllerBase.
        if (channelType == ChannelType.GooglePlay)
        {
            iapCtrl = new GooglePlayIAPController();
        }
        else
        {
            iapCtrl = new AndroidIAPControllerBase();
        }

        if (iapCtrl != null)
        {
            iapCtrl.Init(this);
        }
        return iapCtrl;
    }

    public void CheckProduct()
    {
        if (_curProduct != null)
        {
            _curProduct.Handle();
        }
    }

    public void CheckGooglePurchse()
    {
        if (_iapCtrl != null)
        {
            // Invoke finds the method by its name string, so renaming InitGoogle breaks this call,
            // which runs 2.9 seconds later.
            Invoke("InitGoogle", 2.9f);
        }
    }

    public void InitGoogle()
    {
        _iapCtrl.InitOrder();
    }

    public void OnProductComplete(string transactionIdentifier)
    {
        // The save is cleared before the controller is notified, so a finished order is not
        // replayed on the next launch.
        ProductUtil.Save(null);

        if (_iapCtrl != null)
        {
            _iapCtrl.OnProductComplete(transactionIdentifier);
        }
    }
}
