namespace Mellavia{

}//Mellavia
