{
 "notilist": [
  {
   "id": "defenseking",
   "url": "http://cross.studio.example/ExtNotify/img/defenseking"
  }
 ]
}
